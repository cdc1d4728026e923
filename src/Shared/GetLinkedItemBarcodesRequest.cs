/*
 * Order request that asks for linked item barcodes and carries only the order id.
 */
namespace Shared
{
    public class GetLinkedItemBarcodesRequest : BaseOrderRequest
    {
        public GetLinkedItemBarcodesRequest(long orderId) : base(orderId) {}
    }
}
