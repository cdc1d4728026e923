/*
 * Lets the user enter a Wi-Fi scale's IP address and port, checks that the scale answers, and
 * connects. Initialize registers as the manager's listener and opens the IP popup, prefilled from
 * a cached "address:port" string when one exists. Confirming creates a fresh device and pings it;
 * on success it connects. A failed ping or connection reopens the popup with the values just
 * entered. On Connected, the manager is disconnected and closed, the address is cached if
 * requested, and the app navigates to the scan view with Scale as the sample option.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.scale.api;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
	public class RbcScaleChooser : IRbcScaleChooser, IRemoteDeviceListener<SmartWifiDevice>, ISavedStateOwner
	{
		private readonly string cacherIpAddressKey = "MivalinSampling_SavedIpAddress";
		private IWifiDeviceManager manager;
		/// <summary>
		/// Holds the save choice from the latest confirm until a Connected report decides whether
		/// to cache the address.
		/// </summary>
		private bool saveConnectionDetails;

		private SmartWifiDevice device = null;
		public SmartWifiDevice Device { get {  return device;} }


		public void Initialize(Action<Action> invokeOnMainThread)
		{
			device = null;
			manager = SmartResolver.GetInstance<IWifiDeviceManager>();
			manager.DeviceListener = this;
			manager.Initialize();
			ShowScaleChooser();
		}

		public void ScanButtonClicked()
		{
		}

		public void SettingsButtonClicked()
		{
		}

		private void ShowScaleChooser(SmartWifiDevice device)
		{
			ShowScaleChooser(new ChooseIpPrefs(true, device.address, device.port));
		}

		private void ShowScaleChooser(ChooseIpPrefs prefs = null)
		{
			var savedAddress = SmartResolver.GetInstance<ICacher>().GetString(cacherIpAddressKey);
			// The cache is used only when no prefs are passed. For example, "x:8000" gives ip "x"
			// and port 8000. A non-numeric port leaves 0, and a value that does not split into
			// exactly two parts is ignored, so prefs stay null.
			if(prefs == null && !string.IsNullOrEmpty(savedAddress)) {
				var splitAddress = savedAddress.Split(":", StringSplitOptions.None);
				if(splitAddress.Length == 2) {
					var ip = splitAddress[0];
					int.TryParse(splitAddress[1], out int port);
					prefs = new ChooseIpPrefs(false, ip, port);
				}
			}

			SmartPopup.Instance.ShowChooseIp(prefs, IpPopupConfirmCallback);
		}

		private void IpPopupConfirmCallback(string ipAddress, int port, bool saveIpAddress)
		{
			saveConnectionDetails = saveIpAddress;

			// The HUD stays up across ping and connect; it is hidden on a failed ping or when the
			// state becomes Connected, Disconnected or ConnectionFailed.
			HUD.Instance.Show("");
			device = new SmartWifiDevice();
			device.address = ipAddress;
			device.port = port;
			device.state = DeviceConnectionState.Disconnected;
			manager.Ping(device, PingCallback);
		}

		private void PingCallback(bool success)
		{
			if(success) {
				manager.Connect(device, 0, 2);
			} else {
				HUD.Instance.Hide();
				ShowScaleChooser(device);
			}
		}

		public void OnConnectionChanged(SmartWifiDevice device)
		{
			this.device = device;
			if(device.state == DeviceConnectionState.Connected) {
				// The chooser's own connection is dropped here before navigating away.
				manager?.Disconnect();
				manager?.Close();
				if(saveConnectionDetails) {
					SmartResolver.GetInstance<ICacher>().SaveString(cacherIpAddressKey, $"{device.address}:{device.port}");
				}

				HUD.Instance.Hide();
				SmartResolver.GetInstance<ISamplingOptionsModelInspector>().AddSampleOptionType = AddSampleOptionType.Scale;
				var type = SmartResolver.GetInstance<ISamplingGetScanViewModelType>().getType();
				SmartNavigator.Instance.Navigate(type, null);
			} else if(device.state == DeviceConnectionState.Disconnected || device.state == DeviceConnectionState.ConnectionFailed) {
				HUD.Instance.Hide();
				if(device.state == DeviceConnectionState.ConnectionFailed) {
					ShowScaleChooser(device);
				}
			}
		}

		public void OnDevicesDiscovered(List<SmartWifiDevice> devices)
		{
		}

		public void OnPowerStateChanged(DevicePowerState newState)
		{
		}

		public void SaveState(ISerializer serializer, int flags)
		{
			serializer.WriteSerializable(device, flags);
		}

		public void RestoreState(IDeserializer deserializer)
		{
			device = deserializer.ReadDeserializable<SmartWifiDevice>();
		}
	}
}
