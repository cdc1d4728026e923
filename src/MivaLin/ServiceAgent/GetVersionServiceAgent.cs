/*
 * Asks the server for version data and hands the deserialized VersionResponse unchanged to the
 * callback set in Initialize, which must run before Execute.
 */
using Shared;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent {
    public class GetVersionServiceAgent : SmartResponseServiceAgentBase<VersionResponse>, IGetVersionServiceAgent, IServiceAgentBase {
        private Action<VersionResponse> callback;
        private string url;

        public void Initialize(Action<VersionResponse> callback) {
            this.callback = callback;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetVersionFullURL();
        }
        
        public async Task Execute() {
            // A non-null empty object makes GeneralAsyncLoad POST a JSON body rather than issue a
            // GET.
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, new object());
            await GeneralAsyncLoad(httpClientParameters, this.successCallback);
        }

        private void successCallback(VersionResponse response) {
            callback?.Invoke(response);
        }
    }
}
