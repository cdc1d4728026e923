/*
 * SmartException raised at Approve level with the last-cart code.
 */
namespace Shared
{
    public class LastCartSmartException : SmartException
    {
        public LastCartSmartException() : base(LastCartExceptionCode, ExceptionLevel.Approve) { }
    }
}
