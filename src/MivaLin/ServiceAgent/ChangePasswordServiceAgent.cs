/*
 * Changes a user's password. Initialize stores the user id, both passwords, the callback and the
 * resolved URL. Execute sends a ChangePasswordRequest through GeneralAsyncLoad. The callback
 * reduces the response to its succeeded flag.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class ChangePasswordServiceAgent : SmartResponseServiceAgentBase<ChangePasswordResponse>, IChangePasswordServiceAgent
    {

        private string userId;

        private string newPassword;

        private string oldPassword;

        private string url;

        private Action<bool> callbackAction;

        public void Initialize(string userId, string newPassword, string oldPassword, Action<bool> callbackAction)
        {
            this.userId = userId;
            this.oldPassword = oldPassword;
            this.newPassword = newPassword;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetChangePasswordFullURL();
        }

        public async System.Threading.Tasks.Task Execute()
        {
            // The request takes the old password before the new one, which is the reverse of
            // Initialize's parameter order.
            var body = new ChangePasswordRequest(userId, oldPassword, newPassword);
            var httpParameters = new HttpClientParameters(url, body);
            await GeneralAsyncLoad(httpParameters, callback);
        }

        private void callback(ChangePasswordResponse response)
        {
            // Only succeeded reaches the caller. Anything else in ChangePasswordResponse is
            // dropped here.
            bool changePasswordResponse = response.succeeded;
            callbackAction?.Invoke(changePasswordResponse);
        }
    }
}
