/*
 * Lists the smart boxes of a store. Execute posts the store id to the box-list URL, and the
 * callback converts the returned scale contracts into SmartBox objects with SmartScaleConverter
 * before notifying the caller. Initialize must run before Execute to set the store id, the URL and
 * the callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;

namespace MivaLin.ServiceAgent
{
    public class GetOperatorBoxListServiceAgent : ServiceAgentBase<List<SmartScaleContract>>, IGetOperatorBoxListServiceAgent
    {
        private Action<List<SmartBox>> successCallback;
        private long storeId;
        private string url;

        public void Initialize(long storeId, Action<List<SmartBox>> callback)
        {
            successCallback = callback;
            this.storeId = storeId;

            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetBoxListByStoreFullURL();
        }

        public async Task Execute()
        {
            var parameters = new HttpClientParameters(url, storeId);
            await GeneralAsyncLoad(parameters, callback);
        }

        /// <summary>
        /// A new converter is created for each response.
        /// </summary>
        private void callback(List<SmartScaleContract> scaleContracts)
        {
            var converter = new SmartScaleConverter();
            successCallback?.Invoke(converter.Convert(scaleContracts));
        }
    }
}
