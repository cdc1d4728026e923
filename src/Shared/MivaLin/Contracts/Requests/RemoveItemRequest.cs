/*
 * Order request to remove a given quantity of an item by barcode and entry method, with an
 * optional scannedItemId that defaults to null.
 */
using Shared.MivaLin.Contracts.Model;
using Shared;

namespace Shared.MivaLin.Contracts.Requests
{
    public class RemoveItemRequest : ItemRequest
    {
        public long? scannedItemId {get; set;}

        public RemoveItemRequest(long orderId, string barcode, int quantity,
            BarcodeEntryMethodContract entryMethodType, long? scannedItemId = null) : 
            base(orderId, barcode, entryMethodType, quantity)
        {
            this.scannedItemId = scannedItemId;
        }
    }
}
