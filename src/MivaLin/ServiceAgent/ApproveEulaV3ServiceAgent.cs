/*
 * Approves the EULA for one user and reports the resulting AppUser. Execute posts an
 * ApproveEulaV3Request built from the user id given to initialize, and the private callback
 * rebuilds the app user from the returned contract. initialize must run before Execute.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;

namespace MivaLin.ServiceAgent
{
    [Obsolete("Should call V4 since release 3.12")]
    public class ApproveEulaV3ServiceAgent : SmartResponseServiceAgentBase<AppUserResponse>, IServiceAgentBase
    {
        private string userId;
        private Action<AppUser> completion;
        private string url;

        public void initialize(string userId, Action<AppUser> completion)
        {
            this.userId = userId;
            this.completion = completion;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetApproveEulaV3FullUrl();
        }

        public async Task Execute()
        {
            var approveRequest = new Shared.MivaLin.Contracts.Requests.ApproveEulaV3Request(userId);
            var parameters = new HttpClientParameters(url, approveRequest);
            await GeneralAsyncLoad(parameters, callback); 
        }

        private void callback(AppUserResponse response)
        {
            var approveResponse = response.appUser;
            var token = approveResponse.token;
            var memberContract = approveResponse.member;
            // Member stays null when the response has no member contract, so callers must handle
            // an AppUser without member data.
            Member member = null;
            if (memberContract != null) {
                member = new Member(
                        memberContract.dataExtenders,
                        memberContract.customer);
            }
            // The AppUser takes id, name, uuid, app version and trust level straight from the
            // contract, plus the optional member.
            var appUser = new AppUser(
                    approveResponse.id,
                    approveResponse.name,
                    approveResponse.uuid,
                    approveResponse.appVersion,
                    approveResponse.trustLevel,
                    member);
            completion?.Invoke(appUser);
        }
    }
}
