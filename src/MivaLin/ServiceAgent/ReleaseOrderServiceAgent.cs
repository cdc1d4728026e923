/*
 * Releases an order and reports the updated order and shopper. initialize sets the order id, the
 * URL and both converters, so it must run before Execute. Execute posts a ReleaseOrderRequest and
 * returns the load task directly instead of awaiting it.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class ReleaseOrderServiceAgent : ServiceAgentBase<OrderResponse>, IReleaseOrderServiceAgent
    {
        private long orderId;
        private Action<SmartOrder, Shopper> callbackAction;
        private string url;

        /// <summary>
        /// These are created in initialize, not at construction, so the callback's conversion
        /// depends on initialize having run.
        /// </summary>
        private SmartOrderConverter smartOrderConverter;
        private ShopperConverter shopperConverter;

        public void initialize(long orderId, Action<SmartOrder, Shopper> callbackAction)
        {
            this.orderId = orderId;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetReleaseOrderFullURL();
            smartOrderConverter = new SmartOrderConverter();
            shopperConverter = new ShopperConverter();
        }

        public Task Execute()
        {
            var releaseOrderRequest = new ReleaseOrderRequest(orderId);
            var httpClientParameters = new HttpClientParameters(url, releaseOrderRequest);
            return GeneralAsyncLoad(httpClientParameters, callback);
        }

        private void callback(OrderResponse response)
        {
            // A missing response or a missing order still notifies the caller, with a null order
            // and a null shopper, so callers must handle that pair.
            if (response == null || response.order == null)
            {
                callbackAction?.Invoke(null, null);
                return;
            }

            var smartOrder = smartOrderConverter.Convert(response.order);
            var shopper = shopperConverter.Convert(response.order?.shopper);
            callbackAction?.Invoke(smartOrder, shopper);
        }
    }
}
