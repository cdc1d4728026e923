using com.mivalin.Sampling.core;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
	/// <summary>
	/// Early sampling registrations for the Bluetooth scale: the session manager, the sampling
	/// screens' inspectors and the scale chooser. All are singletons, as their state is the
	/// session's and is saved and restored with it.
	/// </summary>
	public class SamplingBluetoothScaleCoreEarlySetup : ISamplingCoreEarlySetup
	{
		public void RegisterEssential()
		{
			SmartResolver.RegisterSingleton<IWeightSignatureListModelInspector>(new WeightSignatureListModelInspector());
			SmartResolver.RegisterSingleton<ISelectedItemWeightSignatureModelInspector>(new SelectedItemWeightSignatureModelInspector());
			SmartResolver.RegisterSingleton<ISamplingScanCartModelInspector>(new SamplingScanCartModelInspector());
			SmartResolver.RegisterSingleton<ISamplingOptionsModelInspector>(new SamplingOptionsModelInspector());
			SmartResolver.RegisterSingleton<ISamplingGetScanViewModelType>(new SamplingGetScanViewModelType());
			SmartResolver.RegisterSingleton<ISamplingLifecycleManager>(new SamplingLifecycleManager());
			SmartResolver.RegisterSingleton<IBluetoothScaleChooser>(new BluetoothScaleChooser());
		}
	}
}
