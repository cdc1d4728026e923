/*
 * Registers the singletons for Bluetooth scale sampling: the multi-option and mobile-scale
 * navigators, the device-chooser model inspector, and a BluetoothScaleSampler as the
 * IRemoteScaleSampler.
 */
using com.mivalin.Sampling.core;
using com.mivalin.Sampling.core;
using Shared;

namespace com.mivalin.Sampling.MobileScale.core
{
	public class SamplingBluetoothScaleSetup
	{
		public void Initialize()
		{
			SmartResolver.RegisterSingleton<ISamplingOptionsNavigator>(new SamplingMultiOptionsNavigator());
			SmartResolver.RegisterSingleton<ISamplingNavigator>(new MobileScaleSamplingNavigator());
			SmartResolver.RegisterSingleton<IBluetoothDeviceChooserModelInspector>(new BluetoothScaleChooserModelInspector());
			SmartResolver.RegisterSingleton<IRemoteScaleSampler>(new BluetoothScaleSampler());
		}
	}
}
