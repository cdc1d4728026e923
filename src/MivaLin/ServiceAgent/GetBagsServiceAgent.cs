/*
 * Loads the list of scanned bags for one store. Execute posts the store id to the bags URL, and
 * the private callback hands the list unchanged to the caller's callback. Initialize must be
 * called first to store the callback, the store id and the URL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Model;

namespace MivaLin.ServiceAgent
{
    public class GetBagsServiceAgent : ServiceAgentBase<List<ScannedItem>>, IGetBagsServiceAgent
    {
        private Action<List<ScannedItem>> successCallback;
        private long storeId;
        private string url;

        public void Initialize(Action<List<ScannedItem>> successCallback, long storeId)
        {
            this.successCallback = successCallback;
            this.storeId = storeId;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetBagsFullUrl();
        }

        public async Task Execute()
        {
            var httpClientParameters = new HttpClientParameters(url, storeId);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }

        /// <summary>
        /// No conversion happens here, because the response is already typed as a list of
        /// ScannedItem.
        /// </summary>
        private void callback(List<ScannedItem> bags)
        {
            successCallback?.Invoke(bags);
        }
    }
}
