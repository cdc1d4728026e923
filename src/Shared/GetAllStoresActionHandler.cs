/*
 * initialize has to store the caller's callback before ExecuteAsync runs. On success the service
 * agent calls successCallback, which forwards the list and then sets Success. Otherwise
 * ExecuteAsync returns whatever outcome the base left.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	/// <summary>
	/// Loads every store and hands the list to the caller's callback.
	/// </summary>
	public class GetAllStoresActionHandler : ActionHandlerBase, IGetAllStoresActionHandler
	{
		private Action<List<Store>> callback;

		public void initialize(Action<List<Store>> callback)
		{
			this.callback = callback;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IGetAllStoresServiceAgent>();
			serviceAgent.initialize(successCallback);
			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void successCallback(List<Store> stores)
		{
			callback?.Invoke(stores);
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
