/*
 * Changes a password. Inititialize copies the request fields, and ExecuteAsync resolves a
 * change-password agent, runs it through the base class and returns the outcome. The agent's
 * boolean callback maps to PasswordChanged or PasswordNotChanged; if the call throws, the outcome
 * stays Failed.
 */
using System;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class ChangePasswordActionHandler : ActionHandlerBase, IChangePasswordActionHandler
    {
        private string userId;
        private string newPassword;
        private string oldPassword;

        public void Inititialize(ChangePasswordRequest request)
        {
            userId = request.userIdentifier;
            oldPassword = request.oldPassword;
            newPassword = request.newPassword;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IChangePasswordServiceAgent serviceAgent = SmartResolver.GetInstance<IChangePasswordServiceAgent>();
            // Arguments go in the order user, new password, old password; Inititialize must run
            // first or all three are null.
            serviceAgent.Initialize(userId, newPassword, oldPassword, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(bool success)
        {
            getnerateOutcome(success);
        }

        private void getnerateOutcome(bool response)
        {
            outcome = response ? ActionHandlerOutcome.PasswordChanged : ActionHandlerOutcome.PasswordNotChanged;
        }
    }
}
