/*
 * Unlocks an order. Initialize stores the order id, the optional operator user id, the callback
 * and the URL. Execute posts an OrderUnlockRequest through GeneralAsyncLoad, and successCallback
 * converts the returned order and its shopper into SmartOrder and Shopper and passes both to the
 * callback. Initialize must run before Execute.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent {
    public class  OrderUnlockServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IOrderUnlockServiceAgent, IServiceAgentBase {
        private long orderId;
        /// <summary>
        /// Null means no operator and is passed into the request as is.
        /// </summary>
        private long? operatorUserId;
        private Action<SmartOrder, Shopper> callbackAction;
        private string url;
    
        public void Initialize(long orderId, long? operatorUserId, Action<SmartOrder, Shopper> successCallback) {
            this.orderId = orderId;
            this.operatorUserId = operatorUserId;
            this.callbackAction = successCallback;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderUnlockFullURL();
        }

        public async Task Execute() {
            OrderUnlockRequest request = new OrderUnlockRequest(orderId, operatorUserId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await this.GeneralAsyncLoad(httpClientParameters, this.successCallback);
        }

        private void successCallback(OrderResponse orderResponse) {
            SmartOrder order = new SmartOrderConverter().Convert(orderResponse.order);
            // Because of the null-conditional, a response without an order gives the shopper
            // converter null, while the order converter still receives response.order directly.
            Shopper shopper = new ShopperConverter().Convert(orderResponse.order?.shopper);
            this.callbackAction?.Invoke(order, shopper);
        }

    }
}
