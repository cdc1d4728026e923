namespace com.mivalin.devices.scale.api
{
    /// <summary>
    /// A read or write request to a remote device; each transport has its own.
    /// </summary>
    public interface IRemoteDeviceDataRequest
    {
    }
}
