/*
 * SmartException raised at Password level with the admin wrong-password code.
 */
namespace Shared
{
    public class AdminWrongPasswordSmartException : SmartException
    {
        public AdminWrongPasswordSmartException() : base(AdminWrongPasswordExceptionCode, ExceptionLevel.Password) { }
    }
}
