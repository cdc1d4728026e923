/*
 * Bluetooth data response that adds service and characteristic UUIDs to the base status and data.
 * The base turns null data into an empty array.
 */
namespace com.mivalin.devices.scale.api
{
    public class BluetoothDataResponse : RemoteDeviceDataResponse
    {
        public string serviceUuid { get; set; }
        public string charateristicUuid { get; set; }

        public BluetoothDataResponse(RemoteDeviceDataStatus status, string serviceUuid,
                           string charateristicUuid, byte[] data = null) : base(status, data)
        {
            this.serviceUuid = serviceUuid;
            this.charateristicUuid = charateristicUuid;
        }
    }
}
