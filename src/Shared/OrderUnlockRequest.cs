/*
 * Admin order request for an order with an optional user id.
 */
namespace Shared
{
    public class OrderUnlockRequest : AdminOrderRequest
    {
        public OrderUnlockRequest(long orderId, long? userId) : base(orderId, userId) {}
    }
}
