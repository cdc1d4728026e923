/*
 * Removes a cart from an order, or sends the removeAll flag instead. Initialize keeps the ids, the
 * flag, the callback and the URL. Execute posts a CartRequest, and the inline delegate converts
 * the returned order and shopper for the callback. Initialize must run first.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent {
    public class  RemoveCartServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IRemoveCartServiceAgent, IServiceAgentBase {
        private long cartId;
        private long orderId;
        private string url;
        private bool removeAll;
        private Action<SmartOrder, Shopper> callbackAction;

        public void Initialize(long orderId, long cartId, bool removeAll, Action<SmartOrder, Shopper> callbackAction) {
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetRemoveCartFullUrl();
            this.cartId = cartId;
            this.orderId = orderId;
            this.removeAll = removeAll;
            this.callbackAction = callbackAction;
        }

        public async Task Execute() {
            // With removeAll true, the request is built from orderId and the flag, and cartId is
            // not sent. Otherwise it is built from cartId then orderId, an argument order that
            // differs from Initialize's.
            CartRequest request = removeAll ? new CartRequest(orderId, removeAll) : new CartRequest(cartId, orderId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await this.GeneralAsyncLoad(httpClientParameters, delegate (OrderResponse response) {
                SmartOrder order = new SmartOrderConverter().Convert(response.order);
                // Because of the null-conditional, a response with no order gives the shopper
                // converter null.
                Shopper shopper = new ShopperConverter().Convert(response.order?.shopper);
                this.callbackAction?.Invoke(order, shopper);
            });
        }

    }
}
