/*
 * SmartException raised at Password level, using the shared user-expired code.
 */
namespace Shared
{
    public class AdminExpiredSmartException : SmartException
    {
        public AdminExpiredSmartException() : base(UserExpiredExceptionCode, ExceptionLevel.Password) { }
    }
}
