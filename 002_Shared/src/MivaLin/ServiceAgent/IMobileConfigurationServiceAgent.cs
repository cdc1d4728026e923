using com.mivalin.android.backend.sdk.ServiceAgent;
using com.mivalin.led.equalization;
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Initialize is lower-case here; the callback receives the app configuration.
    /// </summary>
    public interface IMobileConfigurationServiceAgent : IServiceAgentBase
    {
        void initialize(Action<SmartAppConfiguration> successCallback);
    }
}
