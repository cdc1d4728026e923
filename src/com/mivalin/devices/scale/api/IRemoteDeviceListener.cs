using System.Collections.Generic;

namespace com.mivalin.devices.scale.api
{
    /// <summary>
    /// Receives power state changes, lists of discovered devices, and connection changes for a
    /// single device.
    /// </summary>
    public interface IRemoteDeviceListener<TDevice> where TDevice : IRemoteDevice
    {
        void OnPowerStateChanged(DevicePowerState newState);
        void OnDevicesDiscovered(List<TDevice> devices);
        void OnConnectionChanged(TDevice device);
    }
}
