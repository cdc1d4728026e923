using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Saves the carts' tare weights; a cart that had no id takes the one the server assigned.
	/// </summary>
	public class SaveCartSampleActionHandler : ActionHandlerBase, ISaveCartSampleActionHandler
	{
		private Cart[] carts;

		public void initialize(Cart[] carts)
		{
			this.carts = carts;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<ISaveCartServiceAgent>();
			serviceAgent.initialize(carts, callback);
			await base.ExecuteAsync(serviceAgent);
			return outcome;
		}

		private void callback(List<long> cartIds)
		{
			for (int i = 0; i < carts.Length && i < cartIds.Count; i++)
			{
				carts[i].id = carts[i].id ?? cartIds[i];
			}
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
