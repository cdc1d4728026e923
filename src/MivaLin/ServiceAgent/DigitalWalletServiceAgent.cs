/*
 * Requests a digital-wallet payment link for an order. Initialize stores the order id, the
 * callback and the endpoint URL. Execute posts a DigitalWalletOrderRequest. The callback wraps the
 * returned deepLink in an ExternalCheckoutDeepLink for the caller.
 */
using System;
using System.Net.Http;
using Shared;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public class DigitalWalletServiceAgent : SmartResponseServiceAgentBase<DigitalWalletPaymentResponse>, IDigitalWalletServiceAgent
    {
        private long orderId;

        private Action<ExternalCheckoutDeepLink> callbackAction;

        private string url;


        public void Initialize(long orderId, Action<ExternalCheckoutDeepLink> callbackAction)
        {
            this.orderId = orderId;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetPayWithDigitalWalletUrl();
        }

        public async System.Threading.Tasks.Task Execute()
        {
            var body = new DigitalWalletOrderRequest(orderId);
            var httpParameters = new HttpClientParameters(url, body);
            await GeneralAsyncLoad(httpParameters, callback);
        }

        private void callback(DigitalWalletPaymentResponse response)
        {
            // Only deepLink is copied from the response. A null deepLink is passed on as is.
            var checkoutDeepLink = new ExternalCheckoutDeepLink()
            {
                deepLink = response.deepLink
            };

            callbackAction?.Invoke(checkoutDeepLink);
        }
    }
}
