/*
 * SmartException raised at Approve level with the remove-all-carts code.
 */
namespace Shared
{
    public class RemoveAllCartsException : SmartException
    {
        public RemoveAllCartsException() : base(RemoveAllCartsExceptionCode, ExceptionLevel.Approve) { }
    }
}
