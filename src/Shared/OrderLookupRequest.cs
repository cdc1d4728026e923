/*
 * Lookup criteria for an order. deviceId can be set only through the constructor, while order id,
 * store id and cart barcode stay settable, and any of them may be null.
 */
namespace Shared
{
    public class OrderLookupRequest
    {
        public long? deviceId { get; private set; }

        public long? orderId { get; set; }

        public long? storeId { get; set; }

        public string cartBarcode { get; set; }

        public OrderLookupRequest(long? deviceId = null, long? orderId = null)
        {
            this.orderId = orderId;
            this.deviceId = deviceId;
        }
    }
}
