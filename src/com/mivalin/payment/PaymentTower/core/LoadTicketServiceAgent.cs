/*
 * Sends a load-ticket request over HTTP and turns the OrderResponse into a SmartOrder and a
 * Shopper. The caller must call Initialize first. It stores the identifiers and the success
 * callback and resolves the service URL. Execute then builds the request and hands the private
 * callBack to GeneralAsyncLoad.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using MivaLin.ServiceAgent;
using System;
using System.Threading.Tasks;

namespace com.mivalin.payment.PaymentTower.core
{
	public class LoadTicketServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, ILoadTicketServiceAgent
	{
		private string stationId;
		private long orderId;
		private Action<SmartOrder, Shopper> successCallBack;
		private string url;

		public void Initialize(string stationId, long orderId, Action<SmartOrder, Shopper> callBack)
		{
			this.stationId = stationId;
			this.orderId = orderId;
			successCallBack = callBack;

			// The URL is fixed at Initialize time, not when Execute runs.
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetLoadTicketServiceUrl();
		}

		public async Task Execute()
		{
			var request = new LoadTicketRequest(stationId, orderId);

			var loadTicketClientParameters = new HttpClientParameters(url, request);

			await GeneralAsyncLoad(loadTicketClientParameters, callBack);
		}

		private void callBack(OrderResponse response)
		{
			var order = new SmartOrderConverter().Convert(response.order);
			// If the response has no order, the shopper converter is given null instead of
			// throwing here.
			var shopper = new ShopperConverter().Convert(response.order?.shopper);

			// With no success callback supplied, the converted values are discarded.
			successCallBack?.Invoke(order, shopper);
		}
	}
}
