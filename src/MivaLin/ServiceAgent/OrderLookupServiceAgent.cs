/*
 * Looks up an order by order id, device id or both, and returns the converted order and its
 * shopper. Initialize stores both optional ids and the URL, and Execute sends them as given, nulls
 * included.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
	public class OrderLookupServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IOrderLookupServiceAgent
	{
		private long? orderId;
		private long? deviceId;
		private string url;
		private Action<SmartOrder, Shopper> callbackAction;

		public void Initialize(long? orderId, long? deviceId, Action<SmartOrder, Shopper> callbackAction)
		{
			this.orderId = orderId;
			this.deviceId = deviceId;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderLookupFullUrl();
		}

		public async Task Execute()
		{
			// Device id goes first and order id second in this constructor, the reverse of
			// Initialize's parameter order.
			OrderLookupRequest orderLookupRequest = new OrderLookupRequest(deviceId, orderId);
			HttpClientParameters paraters = new HttpClientParameters(url, orderLookupRequest);
			await GeneralAsyncLoad<OrderResponse>(paraters, callback);
		}

		private void callback(OrderResponse response)
		{
			var orderResponse = new SmartOrderConverter().Convert(response.order);
			var shopperResponse = new ShopperConverter().Convert(response.order?.shopper);
			callbackAction?.Invoke(orderResponse, shopperResponse);
		}
	}
}
