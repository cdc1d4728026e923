/*
 * SmartException raised at Approve level with the admin go-back code.
 */
namespace Shared
{
    public class AdminGoBackSmartException : SmartException
    {
        public AdminGoBackSmartException() : base(AdminGoBackExcpetionCode, ExceptionLevel.Approve) { }
    }
}
