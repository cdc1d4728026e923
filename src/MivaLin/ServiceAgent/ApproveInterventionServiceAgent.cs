/*
 * Approves an intervention by id on behalf of an approver and returns the updated order and its
 * shopper. Initialize captures the arguments and the endpoint URL. Execute posts them through
 * GeneralAsyncLoad, and its callback converts the returned order.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;

namespace MivaLin.ServiceAgent
{
	public class ApproveInterventionServiceAgent : SmartResponseServiceAgentBase<OrderResponse>,
		IApproveInterventionServiceAgent
	{
		
		private long id;
		private string approverId;
		private Action<SmartOrder, Shopper> callbackAction;
		private string url;
		
		public void Initialize(long id, string approverId, Action<SmartOrder, Shopper> callbackAction)
		{
			this.id = id;
			this.approverId = approverId;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetApproveInterventionFullURL();
		}

		public async Task Execute()
		{
			ApproveInterventionRequest request = new ApproveInterventionRequest(id, approverId);
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<OrderResponse>(parameters, callback);
		}

		private void callback(OrderResponse response)
		{
			var order = new SmartOrderConverter().Convert(response.order);
			// Because of the null-conditional, a response without an order still reaches
			// ShopperConverter, with null as its input.
			var shopper = new ShopperConverter().Convert(response.order?.shopper);
			callbackAction?.Invoke(order, shopper);
		}
	}
}
