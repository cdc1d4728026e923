using System;
using com.mivalin.devices.scale.api;

namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// Chooses the Bluetooth scale; Device is the one last connected.
	/// </summary>
	public interface IBluetoothScaleChooser
	{
		SmartBluetoothDevice Device { get; }
		void Initialize(Action<Action> invokeOnMainThread);
		void ScanButtonClicked();
	}
}
