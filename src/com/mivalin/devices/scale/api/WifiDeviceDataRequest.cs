namespace com.mivalin.devices.scale.api
{
    /// <summary>
    /// Bytes sent to the scale before reading its answer; timeout is in seconds.
    /// </summary>
    public class WifiDeviceDataRequest : IRemoteDeviceDataRequest
    {
        public byte[] header { get; set; }
        public int timeout { get; set; }
    }
}
