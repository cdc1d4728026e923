/*
 * Looks up an order from an optional order id and an optional device id, and returns it as a
 * SmartOrder. Initialize stores both nullable ids as given and must run before Execute.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class OrderLookupV1ServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IOrderLookupV1ServiceAgent
    {
        private long? orderId;
        private long? deviceId;
        private string url;
        private Action<SmartOrder> callbackAction;

        public void Initialize(long? orderId, long? deviceId, Action<SmartOrder> callbackAction)
        {
            this.orderId = orderId;
            this.deviceId = deviceId;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderLookupV1FullUrl();
        }

        public async Task Execute()
        {
            // OrderLookupRequest takes the device id first and the order id second, and either may
            // be null.
            var orderLookup = new OrderLookupRequest(deviceId, orderId);
            var parameters = new HttpClientParameters(url, orderLookup);
            await GeneralAsyncLoad(parameters, callback);
        }

        private void callback(OrderResponse response)
        {
            // Only the order is converted, so the shopper in the response is not passed on.
            var order = new SmartOrderConverter().Convert(response.order);

            callbackAction?.Invoke(order);
        }
    }
}
