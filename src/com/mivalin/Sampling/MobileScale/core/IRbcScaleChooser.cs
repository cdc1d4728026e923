using System;
using com.mivalin.devices.scale.api;

namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// Chooses the network scale; Device is the one last connected.
	/// </summary>
	public interface IRbcScaleChooser
	{
		SmartWifiDevice Device { get; }
		void Initialize(Action<Action> invokeOnMainThread);
		void ScanButtonClicked();
		void SettingsButtonClicked();
	}
}
