// Stands in for the Android Bluetooth LE manager (IBluetoothManager) and the one scale within reach.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using com.mivalin.devices.scale.api;

namespace com.mivalin.android.devices.scale.bluetooth
{
	/// <summary>
	/// One Bluetooth LE scale: it advertises the Weight Scale service and answers reads of its Weight
	/// Measurement characteristic with Weight (grams, set by the host). Callbacks are posted to the
	/// thread that called Initialize, as Android posts them to the app.
	/// </summary>
	public class AndroidBluetoothManager : IBluetoothManager
	{
		public const string WeightScaleService = "0000181d-0000-1000-8000-00805f9b34fb";
		public const string WeightMeasurement = "00002a9d-0000-1000-8000-00805f9b34fb";

		/// <summary>The weight on the scale in grams; the host sets it.</summary>
		public static double Weight { get; set; }
		/// <summary>Whether the phone's Bluetooth is on; the host can switch it off.</summary>
		public static bool BluetoothOn { get; set; } = true;
		public static string ScaleName { get; set; } = "Weight Scale";
		public static string ScaleAddress { get; set; } = "C0:FF:EE:00:00:01";

		public IRemoteDeviceListener<SmartBluetoothDevice> DeviceListener { get; set; }
		public IRemoteDeviceDataListener<BluetoothDataResponse> DeviceDataListener { get; set; }
		public DevicePowerState PowerState { get; set; } = DevicePowerState.Off;

		private List<string> expectedServices = new List<string>();
		private List<SmartBluetoothDevice> devices = new List<SmartBluetoothDevice>();
		private SmartBluetoothDevice connected;
		private SynchronizationContext context;

		public void Initialize(List<string> expectedServices)
		{
			this.expectedServices = expectedServices ?? new List<string>();
			context = SynchronizationContext.Current;
			PowerState = BluetoothOn ? DevicePowerState.On : DevicePowerState.Off;
			var state = PowerState;
			post(() => DeviceListener?.OnPowerStateChanged(state));
		}

		/// <summary>
		/// Finds the scale when it advertises one of the expected services (or any were asked for).
		/// </summary>
		public void ScanForDevices(bool delay = false)
		{
			devices = new List<SmartBluetoothDevice>();
			if (PowerState == DevicePowerState.On && (expectedServices.Count == 0 || expectedServices.Contains(WeightScaleService)))
				devices.Add(new SmartBluetoothDevice { address = ScaleAddress, name = ScaleName, state = DeviceConnectionState.Disconnected });
			var found = new List<SmartBluetoothDevice>(devices);
			post(() => DeviceListener?.OnDevicesDiscovered(found));
		}

		public List<SmartBluetoothDevice> getDevices()
		{
			return devices;
		}

		public void Connect(SmartBluetoothDevice device, int delay = 0, int timeout = 8)
		{
			device.state = DeviceConnectionState.Connecting;
			changed(device);
			var reachable = PowerState == DevicePowerState.On && device.address == ScaleAddress;
			post(() =>
			{
				device.state = reachable ? DeviceConnectionState.Connected : DeviceConnectionState.ConnectionFailed;
				connected = reachable ? device : null;
				DeviceListener?.OnConnectionChanged(device);
			});
		}

		public void Disconnect()
		{
			if (connected == null)
				return;
			var device = connected;
			connected = null;
			device.state = DeviceConnectionState.Disconnected;
			changed(device);
		}

		public void Close()
		{
			connected = null;
			devices = new List<SmartBluetoothDevice>();
		}

		/// <summary>
		/// Weight Measurement value: flags 0 (kilograms), then the weight in 5 g steps, low byte first.
		/// </summary>
		public void Read(BluetoothDataRequest request)
		{
			BluetoothDataResponse response;
			if (connected != null && request.serviceUuid == WeightScaleService && request.charateristicUuid == WeightMeasurement)
			{
				var units = (int)Math.Round(Math.Max(0, Math.Min(Weight, 65535 * 5)) / 5);
				var data = new byte[] { 0, (byte)(units & 0xFF), (byte)(units >> 8) };
				response = new BluetoothDataResponse(RemoteDeviceDataStatus.Success, request.serviceUuid, request.charateristicUuid, data);
			}
			else
			{
				response = new BluetoothDataResponse(RemoteDeviceDataStatus.Failed, request.serviceUuid, request.charateristicUuid);
			}
			post(() => DeviceDataListener?.OnReadDataComplete(response));
		}

		/// <summary>The scale has no writable characteristic.</summary>
		public void Write(BluetoothDataRequest request)
		{
			var response = new BluetoothDataResponse(RemoteDeviceDataStatus.Failed, request.serviceUuid, request.charateristicUuid);
			post(() => DeviceDataListener?.OnWriteDataComplete(response));
		}

		private void changed(SmartBluetoothDevice device)
		{
			var listener = DeviceListener;
			post(() => listener?.OnConnectionChanged(device));
		}

		private void post(Action action)
		{
			if (context != null)
				context.Post(_ => action(), null);
			else
				Task.Run(action);
		}
	}
}
