/*
 * Signs a customer in with the uuid and app version from SignInData and returns the resulting
 * AppUser. Initialize must run first. Execute posts a SignInRequest with null as its third value.
 * The success callback installs the returned token as the Bearer credential on SmartHttpClient and
 * then builds the app user.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Graphics;
using Shared;

namespace MivaLin.ServiceAgent
{
    public class SignInV3ServiceAgent : SmartResponseServiceAgentBase<AppUserResponse>, ISignInV3ServiceAgent
    {
        private SignInData signInData;
        private Action<AppUser> callback;
        private string url;

        public void Initialize(SignInData signInData, Action<AppUser> callback)
        {
            this.signInData = signInData;
            this.callback = callback;

            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOldCustomerSignInFullUrl();
        }

        public async Task Execute()
        {
            var signInRequest = new SignInRequest(signInData.uuid, signInData.appVersion, null);
            var httpClientParameters = new HttpClientParameters(url, signInRequest);
            await GeneralAsyncLoad(httpClientParameters, successCallback);            
        }

        private void successCallback(AppUserResponse response)
        {
            var appUserResponse = response.appUser;
            var token = appUserResponse.token;
            // Authentication is set before the caller is notified, so requests started from the
            // callback already carry the token. A null token leaves the current authentication
            // untouched.
            if (token != null)
            {
                SmartHttpClient.setAuthentication("Bearer", token);
            }

            var memberContract = appUserResponse.member;
            // Member stays null when no member contract came back.
            Member member = null;
            if (memberContract != null) {
                member = new Member(
                        memberContract.dataExtenders,
                        memberContract.customer);
            }

            var appUser = new AppUser(
                appUserResponse.id,
                appUserResponse.name,
                appUserResponse.uuid,
                appUserResponse.appVersion,
                appUserResponse.trustLevel,
                member);
            callback?.Invoke(appUser);
        }
    }
}
