/*
 * Polls a Wi-Fi scale for its weight and exposes the result through observable properties.
 * Initialize takes the device picked by the Wi-Fi chooser, marks it Disconnected, registers as
 * device and data listener, and calls handleStateChange. That method either starts a read, when
 * reading is requested and the device is connected and idle, or starts a connection.
 * OnConnectionChanged counts failures up to ten and retries after two seconds. OnReadDataComplete
 * parses the weight, updates the text and reschedules handleStateChange after 1.8 seconds. The
 * stopped, shouldReadWeight and isReadingWeight flags gate each step, and Stop cancels both
 * pending delays.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using com.mivalin.devices.scale.api;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
	public class RbcScaleSampler : IRemoteScaleSampler, IRemoteDeviceListener<SmartWifiDevice>, IRemoteDeviceDataListener<RemoteDeviceDataResponse>
	{
		private Action<Action> InvokeOnMainThread;
		private IWifiDeviceManager manager;
		private bool shouldReadWeight;
		private bool isReadingWeight;
		private bool stopped = false;
		private int connnectionAttemptCount = 0;
		/// <summary>
		/// Attached unchanged as the header of every read request.
		/// </summary>
		private readonly byte[] header = { 0x01, 0x30, 0x03, 0x32, 0x35, 0x34, 0x03, 0x31, 0x03, 0x49, 0x3F, 0x4C, 0x56, 0x30,
						0x31, 0x7C, 0x52, 0x58, 0x30, 0x32, 0x7C, 0x53, 0x54, 0x41, 0x37, 0x7C, 0x47, 0x44, 0x30, 0x37, 0x7C, 0x4C,
						0x58, 0x30, 0x32, 0x0D, 0x0A
					};

		/// <summary>
		/// Caps counted ConnectionFailed reports; once reached, CanConnect is false, and only the
		/// try-again confirm resets the count.
		/// </summary>
		private readonly int maxConnnectionAttempts = 10;


		/// <summary>
		/// A new source replaces the old one on every delay, so Stop cancels only the most recent
		/// delay of each kind.
		/// </summary>
		private CancellationTokenSource weightDelayCancellationToken;
		private CancellationTokenSource unsuccessfulConnectionDelayCancellationToken;
		private SmartWifiDevice device { get; set; }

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
			device = SmartResolver.GetInstance<IRbcScaleChooser>().Device;
			// Forcing Disconnected makes the first handleStateChange connect rather than read.
			device.state = DeviceConnectionState.Disconnected;
			shouldReadWeight = false;
			manager = SmartResolver.GetInstance<IWifiDeviceManager>();
			manager.DeviceListener = this;
			manager.DeviceDataListener = this;
			manager.Initialize();
			handleStateChange(device);
		}

		public void GetWeightContinuously()
		{
			// If the device is not yet connected, this connects instead, and the Connected
			// callback resumes reading through handleStateChange.
			shouldReadWeight = true;
			handleStateChange(device);
		}

		public void Stop()
		{
			weightDelayCancellationToken?.Cancel();
			unsuccessfulConnectionDelayCancellationToken?.Cancel();
			shouldReadWeight = false;
			isReadingWeight = false;
		}

		public void ResetScale()
		{
		}

		public void ConfirmButtonClicked()
		{
			// When connected, the button adds a sample. After the attempt cap, it acts as try
			// again: it resets the count and state so handleStateChange connects again.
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

		private bool CanConnect()
		{
			// Refused while a connect or disconnect is in flight and once the failure cap is
			// reached.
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

		private void handleStateChange(SmartWifiDevice device)
		{
			// Reading takes priority; a connection is attempted only when no read can start.
			if(ShouldReadWeight()) {
				readWeight();
			} else if(ShouldConnect()) {
				manager.Connect(device, 0, 8);
			}
		}

		private async void sleepAfterUnsuccessfulConnection()
		{
			unsuccessfulConnectionDelayCancellationToken = new CancellationTokenSource();
			// ContinueWith lets a cancelled delay complete without throwing out of the await; the
			// continuation then checks IsCanceled itself.
			await Task.Delay(TimeSpan.FromSeconds(2), unsuccessfulConnectionDelayCancellationToken.Token).ContinueWith(t =>
			{
				if(t.IsCanceled || stopped) {
					return;
				}
				isReadingWeight = false;
				handleStateChange(device);
			});
		}

		private async void sleepAfterWeightReceived()
		{
			weightDelayCancellationToken = new CancellationTokenSource();
			// Runs after every read completion, successful or not, so polling repeats about every
			// 1.8 seconds plus the read time.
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
			if(!CanReadWeight()) {
				return;
			}
			// Set before Read, so CanReadWeight blocks overlapping requests until
			// OnReadDataComplete or a connection change clears it.
			isReadingWeight = true;
			var request = new WifiDeviceDataRequest();
			request.header = header;
			request.timeout = 3;
			manager.Read(request);
		}

		private void setWeight(DeviceConnectionState deviceState)
		{
			if(stopped) {
				return;
			}
			// Connected has no case, so that state leaves the text as it is.
			switch(deviceState) {
				case DeviceConnectionState.Connecting:
				case DeviceConnectionState.Disconnecting:
					setWarningText(LanguageUtils.LocalizedString("samplingScaleConnecting"));
					break;
				case DeviceConnectionState.ConnectionFailed:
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
				EnableReset = false;
				IsErrorText.Set(false);
			});
		}

		private string parseOutput(byte[] output)
		{
			var weight = "";
			// The data is split on '|' and the second-to-last part is the weight row, split again
			// on ';'. For example, "X|kg;2;125|" yields the row "kg;2;125". A row with fewer than
			// two fields leaves the result empty.
			if(output != null && output.Length > 0) {
				var outputString = Encoding.UTF8.GetString(output);
				var outputRows = outputString.Split("|", System.StringSplitOptions.None);
				if(outputRows.Length >= 2) {
					var weightRowAttrs = outputRows[outputRows.Length - 2].Split(";", System.StringSplitOptions.None);
					if(weightRowAttrs.Length > 1) {
						weight = convertToGr(weightRowAttrs);
						if(weight == null) {
							return "";
						}
					}
				}
			}
			return weight;
		}

		private string convertToGr(string[] weightRowAttrs)
		{
			// The first field must be kg; any other unit returns null. The second field is the
			// decimal count, made non-negative, and the last field is the digits. These are
			// shifted to three decimals by padding or trimming: kg;2;125 gives "1250" and
			// kg;4;12345 gives "1234".
			var weightSign = weightRowAttrs[0];
			var weight = weightRowAttrs[weightRowAttrs.Length - 1];
			if(weightSign.ToLower().Equals("kg")) {
				var decimals = int.Parse(weightRowAttrs[1]);
				decimals = decimals < 0 ? decimals * -1 : decimals;
				for(int i = 0; i < 3 - decimals; i++) {
					weight += "0";
				}
				for(int i = 0; i < decimals - 3; i++) {
					weight = weight.Substring(0, weight.Length - 1);
				}
			} else {
				return null;
			}
			return weight;
		}

		public void OnPowerStateChanged(DevicePowerState newState)
		{
		}

		public void OnDevicesDiscovered(System.Collections.Generic.List<SmartWifiDevice> devices)
		{
		}

		public void OnConnectionChanged(SmartWifiDevice device)
		{
			this.device = device;
			if(device.state == DeviceConnectionState.Connected) {
				connnectionAttemptCount = 0;
				handleStateChange(device);
			} else {
				// Only ConnectionFailed counts toward the cap; a plain Disconnected retries
				// without counting.
				if(device.state == DeviceConnectionState.ConnectionFailed && connnectionAttemptCount < maxConnnectionAttempts) {
					connnectionAttemptCount++;
				}
				isReadingWeight = false;
				// While retries remain, the next attempt waits two seconds. Otherwise the state is
				// shown as text, and ConnectionFailed enables the try-again button.
				if(CanConnect()) {
					sleepAfterUnsuccessfulConnection();
				} else {
					setWeight(device.state);
				}
			}
		}

		public void OnReadDataComplete(RemoteDeviceDataResponse response)
		{
			// Cleared first so the next cycle can read. A failed status or a lost connection
			// leaves the text unchanged but still schedules the next cycle.
			isReadingWeight = false;
			if(CanReadWeight() && response.status == RemoteDeviceDataStatus.Success) {
				var weight = parseOutput(response.data);
				if(!string.IsNullOrEmpty(weight)) {
					setWeightText(weight);
				} else {
					setErrorText(LanguageUtils.LocalizedString("samplingScaleUnsupportedWeight"), false);
				}
			}
			sleepAfterWeightReceived();
		}

		public void OnWriteDataComplete(RemoteDeviceDataResponse response)
		{
		}
	}
}
