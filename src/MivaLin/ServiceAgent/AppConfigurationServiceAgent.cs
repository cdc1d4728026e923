using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Loads the mobile configuration entries from the v4 route and converts them into one
    /// configuration object.
    /// </summary>
    public class AppConfigurationServiceAgent : ServiceAgentBase<List<AppConfigContract>>, IAppConfigurationServiceAgent
    {
        private Action<SmartAppConfiguration> successCallback;
        private string url;

        public void initialize(Action<SmartAppConfiguration> successCallback)
        {
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetMobileConfigurationV4();
            this.successCallback = successCallback;
        }

        public async Task Execute()
        {
            // The route names the category, so the body is an empty object.
            var parameters = new HttpClientParameters(url, new object());
            await GeneralAsyncLoad(parameters, callback);
        }

        private void callback(List<AppConfigContract> response)
        {
            var converter = SmartResolver.GetInstance<IAppConfigurationConverter>();
            successCallback?.Invoke(converter.Convert(response));
        }
    }
}
