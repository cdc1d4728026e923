using System;
using System.Threading;
using com.mivalin.Sampling.core;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// Samples can be typed in or read from a scale. Forward with the manual option goes straight
	/// to scanning; with the scale option the registered scale chooser opens, and it navigates on
	/// once a scale is connected.
	/// </summary>
	public class SamplingMultiOptionsNavigator : ISamplingOptionsNavigator
	{
		public bool IsSupported()
		{
			return true;
		}

		public void NavigateForeward()
		{
			var option = SmartResolver.GetInstance<ISamplingOptionsModelInspector>().AddSampleOptionType;
			if (option == AddSampleOptionType.Manual)
			{
				SmartResolver.GetInstance<ISamplingNavigator>().NavigateToItemScanView();
				return;
			}
			// Called from the UI thread, so chooser callbacks are posted back to it.
			var uiContext = SynchronizationContext.Current;
			Action<Action> invokeOnMainThread = action =>
			{
				if (uiContext == null) action(); else uiContext.Post(_ => action(), null);
			};
			var bluetoothChooser = SmartResolver.GetInstance<IBluetoothScaleChooser>();
			if (bluetoothChooser != null)
				bluetoothChooser.Initialize(invokeOnMainThread);
			else
				SmartResolver.GetInstance<IRbcScaleChooser>()?.Initialize(invokeOnMainThread);
		}

		public void NavigateBack()
		{
			var navigator = SmartResolver.GetInstance<ISamplingNavigator>();
			if (SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>()?.IsSupported() ?? true)
				navigator.NavigateToStoreSelectionView();
			else
				navigator.QuitSampling();
		}
	}
}
