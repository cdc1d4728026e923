/*
 * Marked Obsolete with a message naming IAppConfigurationServiceAgent as the replacement;
 * initialize takes no inputs, only a callback receiving SmartAppConfiguration.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    [Obsolete("[3.11.0] AppConfigurationV1 is deprecated, please use IAppConfigurationServiceAgent instead")]
    public interface IAppConfigurationV1ServiceAgent : IServiceAgentBase
    {
        void initialize(Action<SmartAppConfiguration> successCallback);
    }
}
