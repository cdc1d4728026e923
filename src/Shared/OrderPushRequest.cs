/*
 * Admin order request for an order and user that also carries a ReasonType reason.
 */
namespace Shared
{
    public class OrderPushRequest : AdminOrderRequest
    {
        public ReasonType reason { get; set; }

        public OrderPushRequest(long orderId, long userId, ReasonType reason) : base(orderId, userId)
        {
            this.reason = reason;
        }
    }
}
