/*
 * Requests the packages owned for one store. Initialize stores the store id, callback and URL;
 * Execute posts a GetOwnedPackagesRequest through GeneralAsyncLoad; successCallback passes the
 * response's package list to the callback. Initialize must run first.
 */
using Shared;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent {
    public class GetOwnedPackagesServiceAgent : ServiceAgentBase<PackageResponse>, IGetOwnedPackagesServiceAgent, IServiceAgentBase {
        private long storeId;
        private Action<List<ScannedItem>> callback;
        private string url;

        public void Initialize(long storeId, Action<List<ScannedItem>> callback) {
            this.storeId = storeId;
            this.callback = callback;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOwnedPackagesUrl();
        }

        public async Task Execute() {
            GetOwnedPackagesRequest request = new GetOwnedPackagesRequest(storeId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await this.GeneralAsyncLoad(httpClientParameters, this.successCallback);
        }

        private void successCallback(PackageResponse response) {
            // The list is forwarded without conversion, so a null list reaches the callback as
            // null.
            callback?.Invoke(response.packages);
        }
    }
}
