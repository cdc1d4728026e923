/*
 * Fetches the store list. initialize keeps the success callback and resolves the URL, Execute
 * sends the request through GeneralAsyncLoad, and callback converts the StoreContract list into
 * Store models before passing it on. Call initialize first.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
   
    public class GetAllStoresServiceAgent : ServiceAgentBase<List<StoreContract>>, IGetAllStoresServiceAgent, IServiceAgentBase
    {
        private Action<List<Store>> successCallback;
        private string url;

        public void initialize(Action<List<Store>> successCallback) {
            this.successCallback = successCallback;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAllStoresFullURL();
        }

        public async Task Execute() {
            // No request body is given, so GeneralAsyncLoad takes its GET branch instead of
            // posting JSON.
            HttpClientParameters httpClientParameters = new HttpClientParameters(this.url);
            await this.GeneralAsyncLoad(httpClientParameters, this.callback);
        }

        private void callback(List<StoreContract> storeContracts) {
            List<Store> stores = new StoreConverter().Convert(storeContracts);
            this.successCallback?.Invoke(stores);
        }

    }
}
