/*
 * Request carrying the order id and device id for an order recovery call, both set once through
 * the constructor.
 */
namespace Shared
{
    public class OrderRecoveryRequest
    {
        public long orderId;
        public long deviceId;

        public OrderRecoveryRequest(long orderId, long deviceId)
        {
            this.deviceId = deviceId;
            this.orderId = orderId;
        }
    }
}
