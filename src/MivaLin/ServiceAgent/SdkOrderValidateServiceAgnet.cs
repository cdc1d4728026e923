/*
 * Validates an order. Initialize stores the uuid, the wave, store and cart codes, the callback and
 * the URL. Execute posts them as one SdkValidateOrderRequest through GeneralAsyncLoad, and
 * successCallback converts the returned order and its shopper and passes both to the callback.
 * Initialize must run before Execute, because it fills every field Execute reads.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using System;
using System.Threading.Tasks;
using Device = Shared.Device;

namespace MivaLin.ServiceAgent {
    public class  SdkOrderValidateServiceAgnet : SmartResponseServiceAgentBase<OrderResponse>, ISdkOrderValidateServiceAgnet, IServiceAgentBase {
        private string uuid;
        private string waveBarcode;
        private string storeCode;
        private string cartBarcode;
        private Action<SmartOrder, Shopper> callbackAction;
        private string url;

        public void Initialize(string uuid, string waveBarcode, string storeCode, string cartBarcode, Action<SmartOrder, Shopper> callbackAction) {
            this.uuid = uuid;
            this.waveBarcode = waveBarcode;
            this.storeCode = storeCode;
            this.cartBarcode = cartBarcode;
            this.callbackAction = callbackAction;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetSdkValidateFullUrl();
        }

        public async Task Execute() {
            // The four strings go into the request in the same order Initialize received them, and
            // null values pass through unchanged.
            SdkValidateOrderRequest request = new SdkValidateOrderRequest(uuid, waveBarcode, storeCode, cartBarcode);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await this.GeneralAsyncLoad(httpClientParameters, this.successCallback);
        }

        private void successCallback(OrderResponse response) {
            SmartOrder unLocked = new SmartOrderConverter().Convert(response.order);
            // Because of the null-conditional, a response with no order gives the shopper
            // converter null, while the order converter still receives response.order as is.
            Shopper shopper = new ShopperConverter().Convert(response.order?.shopper);
            callbackAction?.Invoke(unLocked, shopper);
        }

    }
}
