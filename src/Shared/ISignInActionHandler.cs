namespace Shared
{
    /// <summary>
    /// Defines the @ISignInActionHandler implementation
    /// </summary>
    public interface ISignInActionHandler : IActionHandlerBase
    {
        /// <summary>
        /// Receives the sign-in data before the handler is executed.
        /// </summary>
        void Initialize(SignInData signInData);
    }
}
