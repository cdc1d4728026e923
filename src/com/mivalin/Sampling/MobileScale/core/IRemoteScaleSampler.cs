using System;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// Reads weights from a connected scale for the add-sample view; the view shows the observable
	/// values and forwards its button presses.
	/// </summary>
	public interface IRemoteScaleSampler
	{
		ObservableProperty<string> FormattedWeight { get; set; }
		ObservableProperty<string> ConfirmButtonTextKey { get; set; }
		ObservableProperty<bool> EnableConfirmation { get; set; }
		ObservableProperty<bool> IsErrorText { get; set; }
		ObservableProperty<bool> SetZeroWeightEnabled { get; set; }
		bool EnableReset { get; set; }
		void Initialize(Action<Action> invokeOnMainThread, Action addSampleAction);
		void GetWeightContinuously();
		void Stop();
		void ResetScale();
		void ConfirmButtonClicked();
	}
}
