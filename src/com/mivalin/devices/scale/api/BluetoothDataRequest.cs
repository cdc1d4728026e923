/*
 * Bluetooth data request naming a service UUID and a characteristic UUID, with notify and indicate
 * flags and a client config UUID.
 */
using System;

namespace com.mivalin.devices.scale.api
{
    public class BluetoothDataRequest : IRemoteDeviceDataRequest
    {
        public String serviceUuid { get; set; }
        public String charateristicUuid { get; set; }
        public bool notify { get; set; }
        public bool indicate { get; set; }
        public String clientConfigUuid { get; set; }
    }
}
