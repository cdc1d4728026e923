/*
 * Service agent contract: Initialize takes only a callback, which receives a VersionResponse.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface IGetVersionServiceAgent : IServiceAgentBase
    {
        void Initialize(Action<VersionResponse> callback);
    }
}
