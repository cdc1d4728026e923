/*
 * Supplies CoreEarlySetup's factory overrides for WelviTec: the WelviTec configuration flag and a
 * Bluetooth scale sampling setup.
 */
namespace com.mivalin.ext.WelviTec.core
{
    using com.mivalin.Sampling.MobileScale.core;
    using Shared;
    
    public class WelviTecCoreEarlySetup : CoreEarlySetup
    {
        protected override IConfigurationFlag CreateConfigurationFlag()
        {
            return new WelviTecConfigurationFlag();
        }
        protected override ISamplingCoreEarlySetup CreateSamplingCoreEarlySetup()
        {
            return new SamplingBluetoothScaleCoreEarlySetup();
        }
    }
}
