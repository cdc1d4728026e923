/*
 * Resolves a scanned order barcode for a device into an order and its shopper. Initialize stores
 * the barcode, the device id and the callback. Execute posts an OrderScanRequest, and the success
 * callback converts the returned order with SmartOrderConverter and its shopper with
 * ShopperConverter.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class OrderScanServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IOrderScanServiceAgent
    {
        private string barcode;
        private long deviceId;
        private Action<SmartOrder, Shopper> callbackAction;
        private string url;

        public void Initialize(string barcode, long deviceId, Action<SmartOrder, Shopper> callbackAction)
        {
            this.barcode = barcode;
            this.deviceId = deviceId;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderScanFullURL();
        }

        public async Task Execute()
        {
            var orderScanRequest = new OrderScanRequest(barcode, deviceId);

            var httpClientParameters = new HttpClientParameters(url, orderScanRequest);
            await GeneralAsyncLoad(httpClientParameters, successCallback);           
        }

        private void successCallback(OrderResponse response)
        {
            var order = new SmartOrderConverter().Convert(response.order);
            // The shopper is read through a null-conditional access, so a response without an
            // order gives the shopper converter null instead of throwing at this line.
            var shopper = new ShopperConverter().Convert(response.order?.shopper);
            callbackAction?.Invoke(order, shopper);
        }
    }
}
