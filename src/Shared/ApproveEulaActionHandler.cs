using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	/// <summary>
	/// Records the user's approval of the terms of use; approval counts as successful only when the
	/// service returns the shopper.
	/// </summary>
	public class ApproveEulaActionHandler : ActionHandlerBase, IApproveEulaActionHandler
	{
		private string userId;

		public void initialize(string userId)
		{
			this.userId = userId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IApproveEulaServiceAgent>();
			serviceAgent.initialize(userId, callback);
			await ExecuteAsync(serviceAgent);
			return outcome;
		}

		private void callback(Shopper shopper)
		{
			if (shopper != null)
			{
				outcome = ActionHandlerOutcome.Success;
			}
		}
	}
}
