/*
 * Order list handler configured either by a nullable store id and a cart barcode or by a single
 * order id.
 */
namespace Shared
{
    public interface IOrderListActionHandler : IActionHandlerBase
    {
        void Initialize(long? storeId, string cartBarcode, bool skipErrorHandling = false);
        void Initialize(long orderId);
	}
}
