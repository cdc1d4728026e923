/*
 * Bluetooth specialization of the remote device manager. Initialize takes the expected service
 * names, and ScanForDevices takes a delay flag that defaults to false.
 */
using System;
using System.Collections.Generic;

namespace com.mivalin.devices.scale.api
{
    public interface IBluetoothManager : IRemoteDeviceManager<SmartBluetoothDevice, BluetoothDataRequest, BluetoothDataResponse>
    {
        void Initialize(List<String> expectedServices);
        void ScanForDevices(bool delay =false);
    }
}
