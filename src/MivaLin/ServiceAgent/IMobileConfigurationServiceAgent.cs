/*
 * Service agent contract: initialize takes only a success callback, which receives a
 * SmartAppConfiguration.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IMobileConfigurationServiceAgent : IServiceAgentBase
    {
        void initialize(Action<SmartAppConfiguration> successCallback);
    }
}
