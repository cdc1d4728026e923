/*
 * Registers the Wi-Fi scale singletons: the mobile-scale and multi-option navigators, and an
 * RbcScaleSampler as the IRemoteScaleSampler; no chooser model inspector is registered.
 */
using com.mivalin.Sampling.core;
using com.mivalin.Sampling.core;
using Shared;
using Shared.MivaLin;

namespace com.mivalin.Sampling.MobileScale.core
{
	public class SamplingWifiScaleSetup
	{
		public void Initialize()
		{
			SmartResolver.RegisterSingleton<ISamplingNavigator>(new MobileScaleSamplingNavigator());
			SmartResolver.RegisterSingleton<ISamplingOptionsNavigator>(new SamplingMultiOptionsNavigator());
			SmartResolver.RegisterSingleton<IRemoteScaleSampler>(new RbcScaleSampler());
		}
	}
}
