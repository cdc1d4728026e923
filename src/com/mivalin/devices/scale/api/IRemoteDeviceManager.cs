/*
 * Generic manager for remote devices, typed by device, request and response. It holds two listener
 * slots. One takes power, discovery and connection events for TDevice. The other takes read and
 * write completions carrying TResponse. Read and Write take the same request type.
 */
using System.Collections.Generic;

namespace com.mivalin.devices.scale.api
{
    public interface IRemoteDeviceManager<TDevice, TRequest, TResponse> where TDevice : IRemoteDevice where TRequest : IRemoteDeviceDataRequest where TResponse : RemoteDeviceDataResponse
    {
        IRemoteDeviceListener<TDevice> DeviceListener { get; set; }
        IRemoteDeviceDataListener<TResponse> DeviceDataListener { get; set; }
        /// <summary>
        /// Power state of the manager, using the same enum that OnPowerStateChanged reports.
        /// </summary>
        DevicePowerState PowerState { get; set; }
        List<TDevice> getDevices();

        /// <summary>
        /// When omitted, delay defaults to 0 and timeout to 8.
        /// </summary>
        void Connect(TDevice device, int delay = 0, int timeout = 8);
        void Disconnect();
        void Close();
        void Read(TRequest request);
        void Write(TRequest request);
    }
}
