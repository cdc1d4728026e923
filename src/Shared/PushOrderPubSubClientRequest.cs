namespace Shared
{
    /// <summary>
    /// Queue message about an order's push or payment: its new status and total.
    /// </summary>
    public class PushOrderPubSubClientRequest : PubSubClientRequest
    {
        public OrderStatus status { get; set; }
        public double totalPrice { get; set; }
    }
}
