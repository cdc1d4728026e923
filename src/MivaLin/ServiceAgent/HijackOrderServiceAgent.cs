/*
 * Takes over an order for an operator and reports the converted order and its shopper. Execute
 * posts a HijackOrderRequest built from the ids given to Initialize, and on success both
 * converters map the returned order. One warning code becomes an exception that carries the order,
 * while other warnings follow the base handling.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class HijackOrderServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IHijackOrderServiceAgent
    {
        /// <summary>
        /// The converters are created once per agent and reused by both the success path and the
        /// warning path.
        /// </summary>
        private SmartOrderConverter smartOrderConverter = new SmartOrderConverter();
        private ShopperConverter shopperConverter = new ShopperConverter();

        private Action<SmartOrder, Shopper> callbackAction;
        private long operatorId;
        private long orderId;
        private string url;

        public void Initialize(long operatorId, long orderId, Action<SmartOrder, Shopper> successCallback)
        {
            this.operatorId = operatorId;
            this.orderId = orderId;
            callbackAction = successCallback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetHijackOrderFullURL();
        }

        public async Task Execute()
        {
            // The request takes the order id first and the operator id second, the reverse of the
            // order of Initialize's parameters.
            object hijackRequest = new HijackOrderRequest(orderId, operatorId);
            var parameters = new HttpClientParameters(url, hijackRequest);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(OrderResponse response)
        {
            var order = smartOrderConverter.Convert(response.order);
            var shopper = shopperConverter.Convert(response.order?.shopper);
            callbackAction?.Invoke(order, shopper);
        }

        protected override bool ReportWarning(SmartWarning smartWarning, Action<OrderResponse> successCallback, OrderResponse response)
        {
            // For DeviceIDNotAffected, the caller gets the order and shopper inside an
            // OrderSmartWarning instead of through the success callback.
            if (smartWarning.code == (int)SmartErrorCode.Warning.DeviceIDNotAffected)
            {
                var order = smartOrderConverter.Convert(response.order);
                var shopper = shopperConverter.Convert(response.order?.shopper);
                throw new OrderSmartWarning(smartWarning, order, shopper);
            }

            return base.ReportWarning(smartWarning, successCallback, response);
        }
    }
}
