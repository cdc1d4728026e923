/*
 * Abstract base for order requests about one item, adding a barcode, an entry method and a
 * quantity to the order id held by its base. The quantity defaults to 1, and only barcode can be
 * changed after construction.
 */
using com.mivalin.devices.scale.api;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Requests
{
    public abstract class ItemRequest : BaseOrderRequest
    {
        public string barcode { get; set; }

        public int quantity { get; private set; }

        public BarcodeEntryMethodContract entryMethod { get; private set; }

        public ItemRequest(long orderId, string barcode, BarcodeEntryMethodContract entryMethod, int quantity = 1) : base(orderId)
        {
            this.barcode = barcode;
            this.entryMethod = entryMethod;
            this.quantity = quantity;
        }
    }
}
