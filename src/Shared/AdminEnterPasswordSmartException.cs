/*
 * SmartException raised at Password level with the admin enter-password code.
 */
namespace Shared
{
    public class AdminEnterPasswordSmartException : SmartException
    {
        public AdminEnterPasswordSmartException() : base(AdminEnterPasswordExceptionCode, ExceptionLevel.Password) { }
    }
}
