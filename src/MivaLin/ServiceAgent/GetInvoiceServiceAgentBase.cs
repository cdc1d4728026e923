/*
 * Provides the shared download flow for invoice documents that come back as raw bytes. Initialize
 * asks the subclass for the order's URL through getUrl and stores the callback. Execute then sends
 * a request with no payload and forwards the bytes to that callback.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public abstract class GetInvoiceServiceAgentBase : ByteArrayServiceAgent, IGetInvoiceServiceAgentBase
    {
        private Action<byte[]> callbackAction;
        private string url;

        public virtual void Initialize(long orderId, Action<byte[]> callback)
        {
            url = getUrl(orderId);
            callbackAction = callback;
        }

        /// <summary>
        /// Subclasses choose which document is fetched. This is called from Initialize, so the URL
        /// is fixed before Execute runs.
        /// </summary>
        protected abstract string getUrl(long orderId);

        public async Task Execute()
        {
            var httpClientParameters = new HttpClientParameters(url);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }

        private void callback(byte[] response)
        {
            callbackAction?.Invoke(response);
        }
    }
}
