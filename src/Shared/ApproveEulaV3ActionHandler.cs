/*
 * Runs the V3 approve-EULA service call for the user id set by initialize, and reports Success
 * when the service returns a user.
 */
using System;
using System.Threading.Tasks;

namespace Shared
{
	[Obsolete("Should call V4 since release 3.12")]
	public class ApproveEulaV3ActionHandler : ActionHandlerBase, IActionHandlerBase
	{
		private string userId;

		public void initialize(string userId)
		{
			this.userId = userId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = new global::MivaLin.ServiceAgent.ApproveEulaV3ServiceAgent();
			serviceAgent.initialize(userId, callback);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void callback(AppUser appUser)
		{
			// A null user leaves outcome at whatever value the base class holds.
			if (appUser != null)
			{
				outcome = ActionHandlerOutcome.Success;
			}
		}
	}
}
