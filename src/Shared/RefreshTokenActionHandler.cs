/*
 * Runs a token refresh for a stored uuid: Initialize must come first, ExecuteAsync hands the uuid
 * and callback to the service agent, awaits it and returns the outcome, which the callback sets to
 * Success.
 */
using System;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class RefreshTokenActionHandler : ActionHandlerBase, IRefreshTokenActionHandler
    {
        private string uuid;

        public void Initialize(string uuid)
        {
            this.uuid = uuid;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IRefreshTokenServiceAgent refreshTokenAgent = SmartResolver.GetInstance<IRefreshTokenServiceAgent>();
            refreshTokenAgent.initialize(uuid, callback);
             
            await ExecuteAsync(refreshTokenAgent);
            return this.outcome;
        }

        private void callback()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
