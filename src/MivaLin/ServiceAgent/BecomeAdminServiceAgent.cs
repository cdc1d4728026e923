/*
 * Obtains an admin User by posting the admin password to a URL that embeds the app user id.
 * Initialize chooses the URL: the admin auth endpoint when isV4 is true, otherwise the V2 admin
 * auth endpoint. Execute must follow Initialize.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    [Obsolete("[3.16.0] This class is obsolete- use AdminLoginServiceAgent instead")]
    public class BecomeAdminServiceAgent : ServiceAgentBase<Shared.MivaLin.Contracts.UserContract>, IBecomeAdminServiceAgent
    {
        private string adminPass;
        private Action<User> callback;
        private string url;

        public void Initialize(string appUserId, string adminPass, bool isV4, Action<User> callback)
        {
            this.adminPass = adminPass;
            this.callback = callback;
            if (isV4)
            {
                url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAdminAuthFullURL(appUserId);
            }
            else
            {
                url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAdminV2AuthFullURL(appUserId);
            }
        }

        public async Task Execute()
        {
            var parameters = new HttpClientParameters(url, adminPass);
            await GeneralAsyncLoad(parameters, Callback);
        }

        /// <summary>
        /// The callback is invoked without a null check, so Initialize must be given a non-null
        /// callback or a successful response throws.
        /// </summary>
        private void Callback(Shared.MivaLin.Contracts.UserContract userContract)
        {
            var converter = new UserConverter();
            callback.Invoke(converter.Convert(userContract));
        }
    }
}
