/*
 * Base pub-sub payload naming the target device id and order id.
 */
namespace Shared
{
    public class PubSubClientRequest
    {
        public long deviceId { get; set; }
        public long orderId { get; set; }

        public PubSubClientRequest()
        {

        }
    }
}
