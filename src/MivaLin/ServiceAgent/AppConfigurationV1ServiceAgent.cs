/*
 * Fetches the mobile app configuration with a fixed "mobile_category" payload and returns it as a
 * SmartAppConfiguration. The service answers with a list of AppConfigContract items, and the
 * private callback converts them through the resolved IAppConfigurationConverter. initialize must
 * run first to set the URL and the callback.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using MvvmCross;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;

namespace MivaLin.ServiceAgent
{
    public class AppConfigurationV1ServiceAgent : ServiceAgentBase<List<AppConfigContract>>, IAppConfigurationV1ServiceAgent
    {
        private Action<SmartAppConfiguration> successCallback;
        private string url;

        public void initialize(Action<SmartAppConfiguration> successCallback)
        {
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetMobileConfigurationV1Url();
            this.successCallback = successCallback;
        }

        public async Task Execute()
        {
            var parameters = new HttpClientParameters(url, "mobile_category");
            await GeneralAsyncLoad(parameters, callback);
        }

        /// <summary>
        /// The converter is resolved from SmartResolver on each response, not stored in a field.
        /// </summary>
        private void callback(List<AppConfigContract> response) {
            var converter = SmartResolver.GetInstance<IAppConfigurationConverter>();
            successCallback?.Invoke(converter.Convert(response));
        }
    }
}
