/*
 * SmartException raised at Error level with the admin item-not-found code.
 */
namespace Shared
{
    public class AdminItemNotFoundSmartException : SmartException
    {
        public AdminItemNotFoundSmartException() : base(AdminItemNotFoundExcpetionCode, ExceptionLevel.Error) { }
    }
}
