using System;

namespace com.mivalin.devices.scale.api
{
    /// <summary>
    /// Wi-Fi specialization of the remote device manager over SmartWifiDevice. It adds Initialize
    /// and a Ping that reports reachability as a bool.
    /// </summary>
    public interface IWifiDeviceManager : IRemoteDeviceManager<SmartWifiDevice, WifiDeviceDataRequest, RemoteDeviceDataResponse>
    {
        void Initialize();
        void Ping(SmartWifiDevice device, Action<bool> callback);
    }
}
