/*
 * Reports connection state as a bool and offers a Reconnect call.
 */
namespace Shared
{
    public interface IWifiManager
    {
        bool isConnected();
        void Reconnect();
    }
}
