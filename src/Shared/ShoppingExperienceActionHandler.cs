/*
 * Submits a rating in stars with free text for one order through a service agent. The outcome is
 * set to Success once the agent calls back.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class ShoppingExperienceActionHandler: ActionHandlerBase, IShoppingExperienceActionHandler
	{
		private double stars;
        private string text;
        private long orderId;

        public void Initialize(double stars, string text, long orderId)
		{    
            this.stars = stars;
            this.text = text;
            this.orderId = orderId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IShoppingExperienceServiceAgent>();
			// Stars, text and order id are passed unchanged. No range check on stars is done here.
			serviceAgent.Initialize(stars, text, orderId, successCallback);

			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void successCallback(){
            outcome = ActionHandlerOutcome.Success;
		}
	}
}
