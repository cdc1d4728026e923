using System;
namespace Shared
{
    /// <summary>
    /// This action handler is utilized for the new sign in v3 service to deprecate the user service classes
    /// </summary>
    [Obsolete("AppUser is deprecated, please use ISignInActionHandler instead. [3.13.0]")]
    public interface ISignInV3ActionHandler : IActionHandlerBase
    {
        void Initialize(SignInData signInData);
    }
}
