/*
 * Base class for order-scoped requests, holding an order id that is either passed in or read from
 * the current order.
 */
namespace Shared
{
    public abstract class BaseOrderRequest
    {
        public long orderId;

        public BaseOrderRequest()
        {
            // Requires a current order; a null result from GetSmartOrder throws here.
            orderId = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder().id;
        }

        public BaseOrderRequest(long orderId)
        {
            this.orderId = orderId;
        }
    }
}
