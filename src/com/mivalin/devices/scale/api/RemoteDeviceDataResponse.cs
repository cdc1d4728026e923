/*
 * Status and payload of a remote device data call. The constructor turns null data into an empty
 * array.
 */
namespace com.mivalin.devices.scale.api
{
    public class RemoteDeviceDataResponse
    {
        public RemoteDeviceDataStatus status;
        public byte[] data;

        public RemoteDeviceDataResponse(RemoteDeviceDataStatus status, byte[] data = null)
        {
            this.status = status;
            this.data = data ?? new byte[0];
        }
    }
}
