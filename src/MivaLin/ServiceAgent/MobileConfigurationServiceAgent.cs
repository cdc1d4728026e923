/*
 * Fetches the mobile configuration and returns it as a SmartAppConfiguration. Execute sends an
 * empty object as the payload. The callback converts the MobileConfigurationResponse through the
 * IMobileConfigurationConverter resolved at that moment. initialize must set the URL and the
 * callback first.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using MvvmCross;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class MobileConfigurationServiceAgent : SmartResponseServiceAgentBase<MobileConfigurationResponse>, IMobileConfigurationServiceAgent
    {
        private Action<SmartAppConfiguration> successCallback;
        private string url;

        public void initialize(Action<SmartAppConfiguration> successCallback)
        {
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetMobileConfiguration();
            this.successCallback = successCallback;
        }

        public async Task Execute()
        {
            // The request carries no values of its own, so a bare object is passed as the payload.
            var parameters = new HttpClientParameters(url, new object());
            await GeneralAsyncLoad(parameters, callback);
        }

        private void callback(MobileConfigurationResponse response) {
            var converter = SmartResolver.GetInstance<IMobileConfigurationConverter>();
            successCallback?.Invoke(converter.Convert(response));
        }
    }
}
