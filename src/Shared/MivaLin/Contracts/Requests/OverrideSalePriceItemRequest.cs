/*
 * Order request giving a new price for the item with a given barcode; only the constructor sets
 * either value.
 */
using Newtonsoft.Json;
using Shared;

namespace Shared.MivaLin.Contracts.Requests
{
    public class OverrideSalePriceItemRequest : BaseOrderRequest
    {
        public string barcode { get;  private set; }

        public double newPrice { get; private set; }

        public OverrideSalePriceItemRequest(long orderId, string barcode, double newPrice) : base(orderId)
        {
            this.barcode = barcode;
            this.newPrice = newPrice;
        }
    }
}
