/*
 * Deprecated service agent that hands a SmartAppConfiguration to a success callback; its Obsolete
 * attribute points to a mobile-configuration agent.
 */
using System;
namespace Shared
{
    [Obsolete("[3.16.0] IAppConfigurationServiceAgent is deprecated, please use IMobileConfigurationServiceAgent instead")]
    public interface IAppConfigurationServiceAgent : global::MivaLin.ServiceAgent.IServiceAgentBase
    {
        void initialize(Action<SmartAppConfiguration> successCallback);
    }
}
