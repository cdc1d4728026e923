/*
 * Device power contract with a single Reboot operation.
 */
namespace com.mivalin.devices.api
{
    public interface IPowerManager
    {
        void Reboot();
    }
}
