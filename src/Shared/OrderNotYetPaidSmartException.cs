/*
 * SmartException raised at Error level with the order-not-yet-paid code.
 */
namespace Shared
{
    public class OrderNotYetPaidSmartException: SmartException
    {
        public OrderNotYetPaidSmartException() : base(OrderNotYetPaidExceptionCode, ExceptionLevel.Error) { }
    }
}
