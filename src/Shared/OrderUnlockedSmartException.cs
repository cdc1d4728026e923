/*
 * SmartException raised at Info level with the order-unlocked code.
 */
namespace Shared
{
    public class OrderUnlockedSmartException: SmartException
    {
        public OrderUnlockedSmartException() : base(OrderUnlockedExcpetionCode, ExceptionLevel.Info) { }
    }
}
