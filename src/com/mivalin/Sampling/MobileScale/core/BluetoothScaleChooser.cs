/*
 * Runs a Bluetooth popup for picking a scale. Initialize opens the popup, resets the model
 * inspector's observable fields, registers itself as the manager's device listener and starts the
 * manager filtered to the scale service UUID. Power-state, discovery and connection callbacks from
 * the manager go through the supplied main-thread invoker and rewrite the popup's scanning flag,
 * subtitle, scan button, device list and selection state. Tapping an entry starts a connection.
 * Once a device reports Connected, the popup is dismissed and the app navigates to the scan view
 * with Scale as the sample option. Dismissing the popup sets the stopped flag and releases the
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using com.mivalin.devices.scale.api;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
	public class BluetoothScaleChooser : IBluetoothScaleChooser, IRemoteDeviceListener<SmartBluetoothDevice>, ISavedStateOwner
	{
		private Action<Action> InvokeOnMainThread;
		private IBluetoothManager manager;
		private IBluetoothDeviceChooserModelInspector modelInspector;
		private Action dismissScaleChooser;
		/// <summary>
		/// Set only by popup dismissal; the handlers and callbacks return early on it, so events
		/// that arrive late from the manager do not touch the popup.
		/// </summary>
		private bool stopped = false;

		private SmartBluetoothDevice device = null;
		public SmartBluetoothDevice Device { get {  return device;} }

		public void Initialize(Action<Action> invokeOnMainThread)
		{
			InvokeOnMainThread = invokeOnMainThread;
			device = null;
			// dismissScaleChooser is filled in by the third callback, so it stays null until the
			// popup hands over its dismiss action, which is why the Connected branch invokes it
			// with ?.
			SmartPopup.Instance.ShowBluetoothDevicesPopup(DeviceSelected, OnDismiss, dismiss =>
			{
				dismissScaleChooser = dismiss;
			}, ScanButtonClicked);
			manager = SmartResolver.GetInstance<IBluetoothManager>();
			modelInspector = SmartResolver.GetInstance<IBluetoothDeviceChooserModelInspector>();
			stopped = false;
			modelInspector.IsScanning.Set(false);
			modelInspector.ScanButtonVisible.Set(false);
			modelInspector.ItemSelectionEnabed.Set(false);
			modelInspector.Title.Set(LanguageUtils.LocalizedString("bluetoothChooserTitle"));
			modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothChooserSubtitle"));
			modelInspector.Devices.Set(new ObservableCollection<SmartBluetoothDevice>());
			modelInspector.IsBluetoothDisabled.Set(true);
			// Registering before Initialize lets any callbacks raised during initialization reach
			// this instance.
			manager.DeviceListener = this;
			manager.Initialize(new List<string>{ BluetoothScaleAttributes.SERVICE_UUID });
		}

		public void ScanButtonClicked()
		{
			// Ignored while stopped, while a scan is already running, or unless Bluetooth is on;
			// after dismissal the manager is null, so manager?.PowerState is null and the power
			// check also returns early.
			if(stopped || modelInspector.IsScanning.Get() == true || manager?.PowerState != DevicePowerState.On) {
				return;
			}
			setScanningView();
			manager?.ScanForDevices(true);
		}

		private void DeviceSelected(int index)
		{
			if(stopped) {
				return;
			}
			modelInspector.ItemSelectionEnabed.Set(false);
			// Entries left in ConnectionFailed by an earlier attempt are reset to Disconnected and
			// written back by index, so the list shows them as idle before the new attempt.
			for(var i = 0; i < modelInspector.Devices.Get().Count; i++) {
				var d = modelInspector.Devices.Get()[i];
				if(d.state == DeviceConnectionState.ConnectionFailed) {
					d.state = DeviceConnectionState.Disconnected;
					modelInspector.Devices.Get()[i] = d;
				}
			}
			device = manager?.getDevices()[index];
			if(device != null) {
				manager.Connect(device, 2, 8);
			}
		}

		/// <summary>
		/// The listener is detached before Close, so the manager no longer calls back into this
		/// chooser once the popup is gone.
		/// </summary>
		private void OnDismiss()
		{
			stopped = true;
			manager?.Disconnect();
			if(manager != null) {
				manager.DeviceListener = null;
			}
			manager?.Close();
			manager = null;
		}

		private void setScanningView()
		{
			modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothChooserSubtitleScanning"));
			modelInspector.IsBluetoothDisabled.Set(false);
			modelInspector.IsScanning.Set(true);
			modelInspector.ScanButtonVisible.Set(false);
		}

		public void OnPowerStateChanged(DevicePowerState newState)
		{
			if(stopped) {
				return;
			}
			InvokeOnMainThread.Invoke(() =>
			{
				modelInspector.ScanButtonVisible.Set(false);
				modelInspector.ItemSelectionEnabed.Set(false);
				modelInspector.Devices.Set(new ObservableCollection<SmartBluetoothDevice>());
				// Any state other than On shows the Bluetooth-off subtitle; switching on clears
				// the list and starts a fresh scan.
				if(newState != DevicePowerState.On) {
					modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothOff"));
					modelInspector.IsBluetoothDisabled.Set(true);
					modelInspector.IsScanning.Set(false);
				} else if(newState == DevicePowerState.On) {
					setScanningView();
					manager.ScanForDevices(true);
				}
			});
		}

		public void OnDevicesDiscovered(List<SmartBluetoothDevice> devices)
		{
			if(stopped || manager.PowerState != DevicePowerState.On) {
				return;
			}
			InvokeOnMainThread.Invoke(() =>
			{
				modelInspector.IsScanning.Set(false);
				modelInspector.Devices.Set(new ObservableCollection<SmartBluetoothDevice>(devices));
				modelInspector.IsBluetoothDisabled.Set(false);
				// An empty result shows the no-items subtitle and the scan button;
				// ScanButtonClicked accepts the tap because IsScanning was just cleared.
				if(modelInspector.Devices.Get().Count > 0) {
					modelInspector.ItemSelectionEnabed.Set(true);
					modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothChooserSubtitle"));
					modelInspector.ScanButtonVisible.Set(false);
				} else {
					modelInspector.ItemSelectionEnabed.Set(false);
					modelInspector.Subtitle.Set(LanguageUtils.LocalizedString("bluetoothChooserSubtitleNoItems"));
					modelInspector.ScanButtonVisible.Set(true);
				}
			});
		}

		public void OnConnectionChanged(SmartBluetoothDevice device)
		{
			// Stored before the stopped check, so Device and SaveState reflect the last reported
			// state even after dismissal.
			this.device = device;
			if(stopped) {
				return;
			}
			InvokeOnMainThread.Invoke(() =>
			{
				// Selection is blocked only during the Connecting and Disconnecting transitions.
				var shouldSelectItem = device.state != DeviceConnectionState.Connecting &&
					device.state != DeviceConnectionState.Disconnecting;
				modelInspector.ItemSelectionEnabed.Set(shouldSelectItem);
				// A reported device that is not in the list is not added; only an existing equal
				// entry is replaced.
				var index = modelInspector.Devices.Get().IndexOf(device);
				if(index >= 0) {
					modelInspector.Devices.Get()[index] = device;
				}
				if(device.state == DeviceConnectionState.Connected) {
					dismissScaleChooser?.Invoke();
					SmartResolver.GetInstance<ISamplingOptionsModelInspector>().AddSampleOptionType = AddSampleOptionType.Scale;
					var type = SmartResolver.GetInstance<ISamplingGetScanViewModelType>().getType();
					SmartNavigator.Instance.Navigate(type, null);
				}
			});
		}

		public void SaveState(ISerializer serializer, int flags)
		{
			serializer.WriteSerializable(device, flags);
		}

		public void RestoreState(IDeserializer deserializer)
		{
			device = deserializer.ReadDeserializable<SmartBluetoothDevice>();
		}
	}
}
