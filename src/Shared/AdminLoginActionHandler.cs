/*
 * Runs an admin sign-in through a service agent and turns the result into an ActionHandlerOutcome.
 * initialize stores the credentials and resolves the user lifecycle manager. ExecuteAsync then
 * resolves the agent, gives it the credentials and the private callback, awaits the base class's
 * run of that agent, and returns the outcome field. The callback switches the current user on
 * success, and ReportError maps known failure codes to admin-specific outcomes. initialize must be
 * called before ExecuteAsync, because the callback uses userLifecycleManager whenever a user comes
 * back.
 */
using System.Threading.Tasks;
using System;
using System.Security.Cryptography;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class AdminLoginActionHandler : ActionHandlerBase, IAdminLoginActionHandler
    {
        private IUserLifecycleManager userLifecycleManager;
        private string uuid;
        private string password;

        public void initialize(string uuid, string password)
        {
            this.uuid = uuid;
            this.password = password;
            userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        }
        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IAdminLoginServiceAgent agent = SmartResolver.GetInstance<IAdminLoginServiceAgent>();
            // The callback is the only place in this class that sets the sign-in-complete outcome.
            agent.initialize(uuid, password, callback);

            await this.ExecuteAsync(agent);

            // outcome is read after the await, so it holds whatever the callback or ReportError
            // set while the agent ran.
            return this.outcome;
        }
        private void callback(User user)
        {
            // A null user still produces AdminSignInComplete; only the user switch is skipped.
            if (user != null)
            {
                userLifecycleManager.SwitchUser(user);
            }
            outcome = ActionHandlerOutcome.AdminSignInComplete;
        }

        /// <summary>
        /// Translate service errors into admin login action handler outcomes and display an error message.
        /// </summary>
        /// <param name="smartException">Exception coming from the SmartResponse.code field and translated into a SmartException.</param>
        protected override void ReportError(SmartException smartException)
        {
            int code = smartException.code;
            switch (code)
            {
                case SmartException.UserNotFoundExceptionCode:
                    outcome = ActionHandlerOutcome.AdminNotExist;
                    break;
                case SmartException.UserExpiredExceptionCode:
                    outcome = ActionHandlerOutcome.AdminHasExprired;
                    break;
                case SmartException.UserDisabledExceptionCode:
                    outcome = ActionHandlerOutcome.AdminDisabled;
                    break;
                case SmartException.UserHasNoAuthorityExceptionCode:
                    outcome = ActionHandlerOutcome.AdminNotAuthorized;
                    break;
                // This case leaves outcome unchanged here and hands the reporting to
                // ReportServiceNotFound.
                case SmartException.ServiceNotFoundExceptopnCode:
                    ReportServiceNotFound();
                    break;
                default:
                    // Any unlisted code falls back to the base class's generic error handling.
                    base.ReportError(smartException);
                    break;
            }
        }
    }
}
