/*
 * Logs an administrator in by posting the stored uuid and password to the admin login URL, then
 * hands the converted user to the caller. initialize must run before Execute, because Execute
 * builds its request from the fields and URL that initialize stores.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class AdminLoginServiceAgent : SmartResponseServiceAgentBase<UserResponse>, IAdminLoginServiceAgent
    {
        private string uuid;
        private string password;
        private Action<User> callback;
        private string url;

        public void initialize(string uuid, string password, Action<User> callback)
        {
            this.uuid = uuid;
            this.password = password;
            this.callback = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAdminLoginFullURL();
        }

        public async Task Execute()
        {
            var adminLoginRequest = new AdminLoginRequest(uuid, password);

            var httpClientParameters = new HttpClientParameters(url, adminLoginRequest);

            await GeneralAsyncLoad(httpClientParameters, successCallback);
        }

        /// <summary>
        /// Maps the user contract inside the response to a User with UserConverter. When no
        /// callback was supplied, the conversion still runs and the result is dropped.
        /// </summary>
        private void successCallback(UserResponse response)
        {
            var userContract = response.user;
            var user = new UserConverter().Convert(userContract);
            callback?.Invoke(user);
        }
    }
}
