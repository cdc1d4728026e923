/*
 * Service agent contract: Initialize takes SignInData, and its callback receives the signed-in
 * Device.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    public interface ISignInServiceAgent : IServiceAgentBase
    {
        void Initialize(SignInData signInData, Action<Device> callback);
    }
}
