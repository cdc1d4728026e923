/*
 * SmartException raised at Password level, using the shared user-not-authorized code.
 */
namespace Shared
{
    public class AdminNotAuthorizedSmartException : SmartException
    {
        public AdminNotAuthorizedSmartException() : base(UserNotAuthorizedSmartExceptionCode, ExceptionLevel.Password) { }
    }
}
