/*
 * Approves the EULA for one customer. initialize stores the customer id and completion and
 * resolves the URL. Execute then posts an ApproveEulaRequest through GeneralAsyncLoad, and
 * callback converts the returned ShopperContract into a Shopper for the completion. initialize
 * must run before Execute, because Execute reads every field it sets.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
    public class ApproveEulaServiceAgent : SmartResponseServiceAgentBase<ShopperResponse>, IApproveEulaServiceAgent, IServiceAgentBase
    {
        private string customerId;
        private Action<Shopper> completion;
        private string url;

        public void initialize(string customerId, Action<Shopper> completion)
        {
            this.customerId = customerId;
            this.completion = completion;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetApproveEulaFullUrl();
        }

        public async Task Execute()
        {
            ApproveEulaRequest request = new ApproveEulaRequest(customerId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await this.GeneralAsyncLoad(httpClientParameters, callback);
        }

        /// <summary>
        /// Runs on GeneralAsyncLoad's success path only; a failure reaches the caller as the
        /// exception from the awaited Execute.
        /// </summary>
        private void callback(ShopperResponse response)
        {
            ShopperContract shopperContract = response.shopper;
            Shopper shoper = new ShopperConverter().Convert(shopperContract);
            this.completion?.Invoke(shoper);
        }

    }
}
