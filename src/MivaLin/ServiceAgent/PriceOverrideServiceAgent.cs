/*
 * Overrides the sale price of one scanned item in an order. Initialize stores the order id, the
 * item, the new price, the callback and the resolved URL. Execute posts an override request built
 * from the item's scanned barcode. The callback converts the returned order and its shopper with
 * fresh converters before invoking the caller.
 */
using System;
using System.Net.Http;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class PriceOverrideServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IPriceOverrideServiceAgent
    {
        private long orderId;

        private ScannedItem scannedItem;

        private double newPrice;

        private Action<SmartOrder, Shopper> callbackAction;

        private string url;

        public void Initialize(long orderId,
                               ScannedItem scannedItem,
                               double newPrice,
                               Action<SmartOrder, Shopper> callbackAction)
        {
            this.orderId = orderId;
            this.scannedItem = scannedItem;
            this.newPrice = newPrice;
            this.callbackAction = callbackAction;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetPriceOverrideFullUrl();
        }

        public async System.Threading.Tasks.Task Execute()
        {
            // Only scannedBarcode is taken from the item, so scannedItem must be non-null when
            // Execute runs.
            var body = new Shared.MivaLin.Contracts.Requests.OverrideSalePriceItemRequest(orderId, scannedItem.scannedBarcode, newPrice);
            var httpParameters = new HttpClientParameters(url, body);
            await GeneralAsyncLoad(httpParameters, callback);
        }

        private void callback(OrderResponse response)
        {
            // Conversion runs on response.order directly, rather than through the change-order
            // base helpers, because this agent derives from SmartResponseServiceAgentBase.
            var smartOrder = new SmartOrderConverter().Convert(response.order);
            // The null-conditional keeps a missing order from throwing here. The converter then
            // receives null as the shopper.
            var shopper = new ShopperConverter().Convert(response.order?.shopper);

            callbackAction?.Invoke(smartOrder, shopper);
        }
    }
}
