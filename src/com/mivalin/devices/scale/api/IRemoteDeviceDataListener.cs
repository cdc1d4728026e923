/*
 * Receives read and write completions, each carrying a response typed as a
 * RemoteDeviceDataResponse subtype.
 */
namespace com.mivalin.devices.scale.api
{
    public interface IRemoteDeviceDataListener<TResponse> where TResponse : RemoteDeviceDataResponse
    {
        void OnReadDataComplete(TResponse response);
        void OnWriteDataComplete(TResponse response);
    }
}
