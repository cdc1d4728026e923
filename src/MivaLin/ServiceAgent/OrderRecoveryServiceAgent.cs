/*
 * Requests recovery of an order for a device and returns the resulting order and shopper through
 * the callback. Both ids are non-nullable here. Initialize must run before Execute, since it
 * resolves the endpoint URL.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
	public class OrderRecoveryServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IOrderRecoveryServiceAgent
	{
		private long orderId;
		private long deviceId;
		private Action<SmartOrder, Shopper> callbackAction;
		private string url;
		public void Initialize(long orderId, long deviceId, Action<SmartOrder, Shopper> callbackAction)
		{
			this.orderId = orderId;
			this.deviceId = deviceId;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderRecoveryFullURL();
		}

		public async Task Execute()
		{
			OrderRecoveryRequest request = new OrderRecoveryRequest(orderId, deviceId);
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<OrderResponse>(parameters, callback);
		}

		private void callback(OrderResponse response)
		{
			SmartOrder smartOrderResponse =  new SmartOrderConverter().Convert(response.order);
			// A response with no order passes null to ShopperConverter through the
			// null-conditional.
			Shopper shopperResponse = new ShopperConverter().Convert(response.order?.shopper);
			callbackAction?.Invoke(smartOrderResponse, shopperResponse);
		}
	}
}
