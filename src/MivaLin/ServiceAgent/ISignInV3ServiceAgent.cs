/*
 * Obsolete sign-in contract. It takes the same SignInData as ISignInServiceAgent, but its callback
 * receives an AppUser instead of a Device.
 */
using Shared;
using System;

namespace MivaLin.ServiceAgent
{
    [Obsolete("AppUser is deprecated, please use ISignInServiceAgent instead. [3.13.0]")]
    public interface ISignInV3ServiceAgent : IServiceAgentBase
    {
        void Initialize(SignInData signInData, Action<AppUser> callback);
    }
}
