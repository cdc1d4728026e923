/*
 * Error-level SmartException preset with the user-not-authorized code.
 */
namespace Shared
{
    public class UnauthorizedSmartException : SmartException
    {
        public UnauthorizedSmartException() : base(UserNotAuthorizedSmartExceptionCode, ExceptionLevel.Error)
        {
        }
    }
}
