/*
 * Submits a digital invoice request for an order. Initialize stores the order id, client name,
 * document value, email, callback and the resolved URL. Execute posts a GenerateInvoiceRequest
 * with those values. The success callback then tells the caller true without reading the plain
 * BaseResponse.
 */
using System;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class SubmitDigitalInvoiceServiceAgent : SmartResponseServiceAgentBase<BaseResponse>, ISubmitDigitalInvoiceServiceAgent
    {
        private long orderId;

        private string clientName;

        private string cpfDocumentClientName;

        private string clientEmail;

        private Action<bool> callbackAction;

        private string url;

        public void Initialize(long orderId,
                               string clientName,
                               string cpfDocumentClientName,
                               string clientEmail,
                               Action<bool> callbackAction)
        {
            this.orderId = orderId;
            this.clientName = clientName;
            this.cpfDocumentClientName = cpfDocumentClientName;
            this.clientEmail = clientEmail;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDigitalInvoiceUrl();
        }

        public async System.Threading.Tasks.Task Execute()
        {
            // The fields are passed in the same order Initialize received them.
            var body = new GenerateInvoiceRequest(orderId, clientName, cpfDocumentClientName, clientEmail);
            var httpParameters = new HttpClientParameters(url, body);
            await GeneralAsyncLoad(httpParameters, callback);
        }

        /// <summary>
        /// The response is ignored, and true is reported whenever this callback runs. No path in
        /// this class passes false.
        /// </summary>
        private void callback(BaseResponse response)
        {
            callbackAction?.Invoke(true);
        }
    }
}
