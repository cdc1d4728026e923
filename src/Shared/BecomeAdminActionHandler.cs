/*
 * Signs in as admin with a user id and password through a service agent, then switches the current
 * user to the admin that is returned. Initialize stores the credentials and resolves the user
 * lifecycle manager, so it must run before ExecuteAsync. The agent's Callback sets the outcome,
 * and a service-not-found error gets its own report instead of the base error path.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    [Obsolete("[3.16.0] This class is obsolete- use AdminLoginActionHandler instead")]
	public class BecomeAdminActionHandler : ActionHandlerBase, IBecomeAdminActionHandler
	{
		private IUserLifecycleManager userLifecycleManager;
		private string appUserId;
		private string adminPass;
		private bool isV4;
        
		/// <summary>
		/// isV4 defaults to true and is passed unchanged to the service agent.
		/// </summary>
		public void Initialize(string appUserId, string adminPass, bool isV4 = true)
		{
			this.appUserId = appUserId;
			this.adminPass = adminPass;
			this.isV4 = isV4;
			this.userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
		}
		
		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IBecomeAdminServiceAgent>();
			serviceAgent.Initialize(appUserId, adminPass, isV4, Callback);
			
			await ExecuteAsync(serviceAgent);
			
			return outcome;
		}

        /// <summary>
        /// A null user leaves the current user unchanged and yields AdminNotExist.
        /// </summary>
        private void Callback(User user)
        {
			if (user != null)
            {
	            userLifecycleManager.SwitchUser(user);	
            }
			
			GenerateOutCome(user);
        }

        private void GenerateOutCome(User user)
        {
			// A null user gives AdminNotExist. Any other user gives AdminSignInComplete.
			outcome = user == null ? ActionHandlerOutcome.AdminNotExist : ActionHandlerOutcome.AdminSignInComplete;
        }

        protected override void ReportError(SmartException smartException)
        {
			// This error code is sent to ReportServiceNotFound and returns early, so
			// base.ReportError is skipped for it.
			if(smartException.code == SmartException.ServiceNotFoundExceptopnCode){
				ReportServiceNotFound();
				return;
			}

			base.ReportError(smartException);       
        }
    }
}
