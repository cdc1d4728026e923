/*
 * Refreshes the login token. Execute posts a RefreshTokenLoginRequest built from the uuid to the
 * security login URL. successCallback then installs the returned token as a Bearer credential on
 * SmartHttpClient and invokes the parameterless callback. initialize must run first.
 */
using Shared;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent {
    public class  RefreshTokenServiceAgent : SmartResponseServiceAgentBase<RefreshTokenLoginResponse>, IRefreshTokenServiceAgent, IServiceAgentBase {
        private string uuid;
        private Action callbackAction;
        private string url;

        public void initialize(string uuid, Action callbackAction) {
            this.uuid = uuid;
            this.callbackAction = callbackAction;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetSecurityLoginFullUrl();
        }

        public async Task Execute() {
            RefreshTokenLoginRequest request = new RefreshTokenLoginRequest(uuid);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(httpClientParameters, this.successCallback);
        }

        private void successCallback(RefreshTokenLoginResponse response) {
            string token = response.token;
            // Without a token the current authentication stays as it is, but the callback still
            // runs.
            if (token != null) {
                SmartHttpClient.setAuthentication("Bearer", token);
            }
            callbackAction?.Invoke();
        }

    }
}
