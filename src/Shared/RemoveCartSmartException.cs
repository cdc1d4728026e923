/*
 * SmartException raised at Approve level with the remove-cart code.
 */
namespace Shared
{
    public class RemoveCartSmartException : SmartException
    {
        public RemoveCartSmartException() : base(RemoveCartExceptionCode, ExceptionLevel.Approve) { }
    }
}
