/*
 * The sampler drives the add-sample weight readout for a Bluetooth scale. Initialize takes the
 * scale the chooser picked, makes this object the Bluetooth manager's connection and data
 * listener, and starts connecting. GetWeightContinuously switches reading on. handleStateChange is
 * the one decision point: it reads while connected and reading is wanted, and otherwise connects a
 * disconnected or failed device. Each connection event and each read completion schedules the next
 * handleStateChange after a delay, so reads and reconnects repeat in a loop until Stop cancels the
 * delay and switches reading off. The three text helpers update the displayed state through the
 * main-thread invoker.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using com.mivalin.devices.scale.api;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// Bluetooth twin of RbcScaleSampler: keeps the connection to the chosen Bluetooth scale open
	/// and polls its Weight Measurement: one read, a 1.8 s pause, then the next read; failed
	/// connections are retried after 2 s, up to maxConnnectionAttempts times.
	/// </summary>
	public class BluetoothScaleSampler : IRemoteScaleSampler, IRemoteDeviceListener<SmartBluetoothDevice>, IRemoteDeviceDataListener<BluetoothDataResponse>
	{
		/// <summary>
		/// Every text helper goes through this, because manager callbacks and delay continuations
		/// can arrive off the UI thread.
		/// </summary>
		private Action<Action> InvokeOnMainThread;
		private IBluetoothManager manager;
		/// <summary>
		/// Set by GetWeightContinuously and cleared by Stop; while false, a connected scale is kept
		/// but never read.
		/// </summary>
		private bool shouldReadWeight;
		/// <summary>
		/// True from a Read request until its completion or a connection change, so two reads never
		/// overlap.
		/// </summary>
		private bool isReadingWeight;
		private bool stopped = false;
		/// <summary>
		/// Set by ResetScale and cleared by the next reading that parses.
		/// </summary>
		private bool resetting;
		/// <summary>
		/// The tare in grams, subtracted from every reading; it adds up across resets and lasts as
		/// long as this instance.
		/// </summary>
		private int zeroGrams;
		/// <summary>
		/// Counts failures since the last successful connection; it stops rising at
		/// maxConnnectionAttempts, which blocks CanConnect.
		/// </summary>
		private int connnectionAttemptCount = 0;
		private readonly int maxConnnectionAttempts = 10;


		/// <summary>
		/// Each delay creates a new source here, and Stop cancels only the latest one.
		/// </summary>
		private CancellationTokenSource weightDelayCancellationToken;
		private CancellationTokenSource unsuccessfulConnectionDelayCancellationToken;
		private SmartBluetoothDevice device { get; set; }

		private Action addSampleAction;


		public ObservableProperty<string> FormattedWeight { get; set; } = new ObservableProperty<string>("");
		public ObservableProperty<string> ConfirmButtonTextKey { get; set; } = new ObservableProperty<string>("samplingChosenItemManualAddButton");
		public ObservableProperty<bool> EnableConfirmation { get; set; } = new ObservableProperty<bool>(false);
		public ObservableProperty<bool> IsErrorText { get; set; } = new ObservableProperty<bool>(false);
		public ObservableProperty<bool> SetZeroWeightEnabled { get; set; } = new ObservableProperty<bool>(false);

		public bool EnableReset { get; set; }

		public void Initialize(Action<Action> invokeOnMainThread, Action addSampleAction)
		{
			stopped = false;
			connnectionAttemptCount = 0;
			InvokeOnMainThread = invokeOnMainThread;
			this.addSampleAction = addSampleAction;
			FormattedWeight.Set(LanguageUtils.LocalizedString("scaleDisconnected"));
			// The next line sets the device's state, so the chooser must already hold a device.
			device = SmartResolver.GetInstance<IBluetoothScaleChooser>().Device;
			// The device is shared with IBluetoothScaleChooser, which closed its own connection, so its
			// state is reset to allow a new Connect.
			device.state = DeviceConnectionState.Disconnected;
			shouldReadWeight = false;
			manager = SmartResolver.GetInstance<IBluetoothManager>();
			manager.DeviceListener = this;
			manager.DeviceDataListener = this;
			manager.Initialize(new List<string> { BluetoothScaleAttributes.SERVICE_UUID });
			// shouldReadWeight is false at this point, so this can only start a connection, not a
			// read.
			handleStateChange(device);
		}

		public void GetWeightContinuously()
		{
			shouldReadWeight = true;
			// If the scale is already connected, the first read starts now; otherwise it starts on
			// the Connected callback.
			handleStateChange(device);
		}

		public void Stop()
		{
			// The connection stays open; cancelling the delays stops their continuations from
			// reaching handleStateChange.
			weightDelayCancellationToken?.Cancel();
			unsuccessfulConnectionDelayCancellationToken?.Cancel();
			shouldReadWeight = false;
			isReadingWeight = false;
		}

		/// <summary>
		/// The Weight Scale service has no zero command: the next reading becomes the scale's zero
		/// (a tare kept while the app runs); "Resetting weight" shows until it is read.
		/// </summary>
		public void ResetScale()
		{
			if(!EnableReset) {
				return;
			}
			resetting = true;
			setWarningText(LanguageUtils.LocalizedString("samplingScaleResettingWeight"));
		}

		public void ConfirmButtonClicked()
		{
			if(stopped || isReadingWeight || manager.PowerState != DevicePowerState.On) {
				return;
			}
			if(device.state == DeviceConnectionState.Connected) {
				addSampleAction?.Invoke();
			} else if(device.state == DeviceConnectionState.ConnectionFailed && connnectionAttemptCount >= maxConnnectionAttempts) {
				connnectionAttemptCount = 0;
				device.state = DeviceConnectionState.Disconnected;
				handleStateChange(device);
			}
		}

		private bool CanReadWeight()
		{
			return !stopped &&
				device != null &&
				!isReadingWeight &&
				manager.PowerState == DevicePowerState.On &&
				device.state == DeviceConnectionState.Connected;
		}

		private bool ShouldReadWeight()
		{
			return shouldReadWeight && CanReadWeight();
		}

		/// <summary>
		/// Connecting and Disconnecting are excluded so no second Connect starts while a transition
		/// is running.
		/// </summary>
		private bool CanConnect()
		{
			return !stopped &&
				connnectionAttemptCount < maxConnnectionAttempts &&
				device != null &&
					manager.PowerState == DevicePowerState.On &&
						device.state != DeviceConnectionState.Connecting &&
							device.state != DeviceConnectionState.Disconnecting;
		}

		private bool ShouldConnect()
		{
			return CanConnect() &&
				(device.state == DeviceConnectionState.Disconnected ||
					device.state == DeviceConnectionState.ConnectionFailed);
		}

		private void handleStateChange(SmartBluetoothDevice device)
		{
			// Reading wins: a connected device is never reconnected.
			if(ShouldReadWeight()) {
				readWeight();
			} else if(ShouldConnect()) {
				manager.Connect(device, 0, 8);
			}
		}

		private async void sleepAfterUnsuccessfulConnection()
		{
			unsuccessfulConnectionDelayCancellationToken = new CancellationTokenSource();
			// ContinueWith completes even when the delay is cancelled, so the await never throws;
			// the continuation checks IsCanceled itself.
			await Task.Delay(TimeSpan.FromSeconds(2), unsuccessfulConnectionDelayCancellationToken.Token).ContinueWith(t =>
			{
				if(t.IsCanceled || stopped) {
					return;
				}
				// Clears a flag that may still be set, so the next read is not blocked after a
				// failed connection.
				isReadingWeight = false;
				handleStateChange(device);
			});
		}

		private async void sleepAfterWeightReceived()
		{
			weightDelayCancellationToken = new CancellationTokenSource();
			// This 1.8 s pause comes after every read completion, whether or not the read
			// succeeded.
			await Task.Delay(TimeSpan.FromSeconds(1.8), weightDelayCancellationToken.Token).ContinueWith(t =>
			{
				if(t.IsCanceled || stopped) {
					return;
				}
				handleStateChange(device);
			});
		}

		private void readWeight()
		{
			// State can change between the decision and this call, so the conditions are checked
			// again.
			if(!CanReadWeight()) {
				return;
			}
			isReadingWeight = true;
			var request = new BluetoothDataRequest();
			request.serviceUuid = BluetoothScaleAttributes.SERVICE_UUID;
			request.charateristicUuid = BluetoothScaleAttributes.WEIGHT_CHARACTERISTIC_UUID;
			// The reply comes back through OnReadDataComplete.
			manager.Read(request);
		}

		private void setWeight(DeviceConnectionState deviceState)
		{
			if(stopped) {
				return;
			}
			// Connected has no case, so its text comes only from readings.
			switch(deviceState) {
				case DeviceConnectionState.Connecting:
				case DeviceConnectionState.Disconnecting:
					setWarningText(LanguageUtils.LocalizedString("samplingScaleConnecting"));
					break;
				case DeviceConnectionState.ConnectionFailed:
					// The "tryAgain" button this enables only acts once ConfirmButtonClicked sees
					// the attempts used up.
					setErrorText(LanguageUtils.LocalizedString("samplingScaleConnectionError"), true);
					break;
				case DeviceConnectionState.Disconnected:
					setErrorText(LanguageUtils.LocalizedString("samplingScaleDisconnected"), false);
					break;
			}
		}

		private void setErrorText(string text, bool enableConfirm)
		{
			InvokeOnMainThread.Invoke(() =>
			{
				FormattedWeight.Set(text);
				ConfirmButtonTextKey.Set(enableConfirm ? "tryAgain" : "samplingChosenItemManualAddButton");
				EnableConfirmation.Set(enableConfirm);
				EnableReset = false;
				IsErrorText.Set(true);
			});
		}

		private void setWarningText(string text)
		{
			InvokeOnMainThread.Invoke(() =>
			{
				FormattedWeight.Set(text);
				ConfirmButtonTextKey.Set("samplingChosenItemManualAddButton");
				EnableConfirmation.Set(false);
				EnableReset = false;
				IsErrorText.Set(false);
			});
		}

		private void setWeightText(string text)
		{
			InvokeOnMainThread.Invoke(() =>
			{
				FormattedWeight.Set(text);
				ConfirmButtonTextKey.Set("samplingChosenItemManualAddButton");
				EnableConfirmation.Set(true);
				// Only a shown weight allows ResetScale; error and warning texts switch it off.
				EnableReset = true;
				IsErrorText.Set(false);
			});
		}

		/// <summary>
		/// Weight Measurement: flags byte (bit 0 set means pounds, which is not supported), then the
		/// weight in 5 g steps, low byte first. 0x00 0xC8 0x00 gives "1000".
		/// </summary>
		private string parseOutput(byte[] output)
		{
			if(output == null || output.Length < 3 || (output[0] & 0x01) != 0) {
				return "";
			}
			// Little-endian 16 bits: bytes 0x00 0x90 0x01 give 0x0190 = 400 units, which is 2000
			// g, or 1500 with zeroGrams 500.
			var units = output[1] | (output[2] << 8);
			// The result is negative when the scale reads below the tare.
			return (units * BluetoothScaleAttributes.GRAMS_PER_UNIT - zeroGrams).ToString();
		}

		public void OnPowerStateChanged(DevicePowerState newState)
		{
		}

		public void OnDevicesDiscovered(List<SmartBluetoothDevice> devices)
		{
		}

		public void OnConnectionChanged(SmartBluetoothDevice device)
		{
			this.device = device;
			if(device.state == DeviceConnectionState.Connected) {
				connnectionAttemptCount = 0;
				handleStateChange(device);
			} else {
				// The count stops at the maximum, so ConfirmButtonClicked can test it with >=.
				if(device.state == DeviceConnectionState.ConnectionFailed && connnectionAttemptCount < maxConnnectionAttempts) {
					connnectionAttemptCount++;
				}
				// A connection change ends any read in progress, so the next connection can read
				// again.
				isReadingWeight = false;
				// If a retry is allowed, it waits 2 s. Otherwise the state is shown; for example,
				// Connecting fails CanConnect and displays the connecting text.
				if(CanConnect()) {
					sleepAfterUnsuccessfulConnection();
				} else {
					setWeight(device.state);
				}
			}
		}

		public void OnReadDataComplete(BluetoothDataResponse response)
		{
			// Cleared first so every outcome, failed status included, lets the next cycle read.
			isReadingWeight = false;
			if(CanReadWeight() && response.status == RemoteDeviceDataStatus.Success) {
				var weight = parseOutput(response.data);
				if(resetting && !string.IsNullOrEmpty(weight)) {
					resetting = false;
					// The shown weight already has the old tare taken off. From zero, a reading of
					// 1000 sets zeroGrams to 1000; a later reading of 1200 then shows 200.
					zeroGrams += int.Parse(weight);
					weight = "0";
				}
				if(!string.IsNullOrEmpty(weight)) {
					setWeightText(weight);
				} else {
					setErrorText(LanguageUtils.LocalizedString("samplingScaleUnsupportedWeight"), false);
				}
			}
			// Runs on every completion, so a failed read is simply retried after the same pause.
			sleepAfterWeightReceived();
		}

		public void OnWriteDataComplete(BluetoothDataResponse response)
		{
		}
	}
}
