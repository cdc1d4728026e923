/*
 * SmartException raised at Approve level with the order-unlock code.
 */
namespace Shared
{
    public class OrderUnlockSmartException: SmartException
    {
        public OrderUnlockSmartException() : base(OrderUnlockExcpetionCode, ExceptionLevel.Approve) {}
    }
}
