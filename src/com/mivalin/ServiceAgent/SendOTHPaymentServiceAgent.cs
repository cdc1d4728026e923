/*
 * Service agent that wraps an array of ids in an UpdatePayStatusRequest, hands it to
 * GeneralAsyncLoad and passes the boolean result to a callback. Initialize must run before
 * Execute, because it stores the URL, ids and callback that Execute uses.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Contracts.Requests;
using System.Collections.Generic;
 
namespace com.mivaLin.ServiceAgent
{
    public interface ISendOTHPaymentServiceAgent : IServiceAgentBase
    {
        void Initialize(long[] ids, Action<bool> callbackAction);
    }

    public class SendOTHPaymentServiceAgent : ServiceAgentBase<bool>, ISendOTHPaymentServiceAgent
    {
        string url;
        long[] ids;
        Action<bool> callbackAction;

        public void Initialize(long[] ids, Action<bool> callbackAction)
        {
            // The URL is resolved from IServiceUrlProvider here, once per Initialize rather than
            // once per Execute.
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOTHPayStatusUrl();
            this.callbackAction = callbackAction;
            this.ids = ids;
        }

        public async Task Execute()
        {
            // The ids array is copied into a new list, and storeCode stays null.
            var request = new UpdatePayStatusRequest(new List<long>(this.ids));
            var parameters = new HttpClientParameters(this.url, request);
            await GeneralAsyncLoad(parameters, (response) =>
            {
                // A null callback is skipped, so the result is then dropped.
                this.callbackAction?.Invoke(response);
            });
        }
    }
}
