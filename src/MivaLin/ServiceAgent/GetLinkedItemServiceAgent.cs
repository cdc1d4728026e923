/*
 * Posts the order id to the linked-item barcodes URL and passes the barcode map from the response
 * to the caller's callback. Initialize has to run before Execute, because it sets the order id,
 * the callback and the URL that the request is built from.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Fetches, for each barcode in the order, the barcodes linked to it.
    /// </summary>
    public class GetLinkedItemServiceAgent : SmartResponseServiceAgentBase<GetLinkedItemBarcodesResponse>, IGetLinkedItemServiceAgent
    {
        private long orderId;
        private Action<Dictionary<string, string[]>> callback;
        private string url;

        public void Initialize(long orderId, Action<Dictionary<string, string[]>> callback)
        {
            this.orderId = orderId;
            this.callback = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetLinkedItemBarcodesUrl();
        }

        public async Task Execute()
        {
            var parameters = new HttpClientParameters(url, new GetLinkedItemBarcodesRequest(orderId));
            // The map is passed on as it came from the response, so it can be null. With no
            // callback set, the response is dropped.
            await GeneralAsyncLoad(parameters, response => callback?.Invoke(response.barcodeMap));
        }
    }
}
