/*
 * Posts an order to the cashier end point and hands the reply to a callback. Initialize stores the
 * order id, item details and callback, and reads the end point URL from IServiceUrlProvider, so it
 * has to run before Execute. Execute wraps the id and items in a PostOrderRequest and awaits
 * GeneralAsyncLoad with SuccessCallback. SuccessCallback converts the response's order through
 * SmartOrderConverter, or passes null when the response carries none.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;

namespace com.mivalin.payment.cashier.core
{
	/// <summary>
	/// Sends the order id and its item details to the cashier end point.
	/// </summary>
	public class PostOrderServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IPostOrderServiceAgent
	{
		private long orderId;
		private List<SplitableScannedItemContract> itemDetails;
		private Action<SmartOrder> callback;
		private string url;

		public void Initialize(long orderId, List<SplitableScannedItemContract> itemDetails, Action<SmartOrder> callback)
		{
			this.orderId = orderId;
			this.itemDetails = itemDetails;
			this.callback = callback;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetPostOrderToCashierEndPoint();
		}

		public async Task Execute()
		{
			var parameters = new HttpClientParameters(url, new PostOrderRequest(orderId, itemDetails));
			await GeneralAsyncLoad(parameters, SuccessCallback);
		}

		private void SuccessCallback(OrderResponse response)
		{
			callback?.Invoke(response.order == null ? null : new SmartOrderConverter().Convert(response.order));
		}
	}
}
