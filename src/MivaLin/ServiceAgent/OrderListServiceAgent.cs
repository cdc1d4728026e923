/*
 * Fetches order headers either by a single order id or by store and cart barcode, then returns
 * them converted. The two Initialize overloads fill different fields and share initialize for the
 * callback and URL. Execute decides which filter to send.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
	public class OrderListServiceAgent : SmartResponseServiceAgentBase<OrderHeaderResponse>, IOrderListServiceAgent
	{
		private long? storeId;
		private string cartBarcode;
		private long? orderId;
		private string url;

		private Action<List<OrderHeaderType>> callbackAction;

		public void Initialize(long? storeId, string cartBarcode, Action<List<OrderHeaderType>> callbackAction)
		{
			this.storeId = storeId;
			this.cartBarcode = cartBarcode;
			initialize(callbackAction);
		}

		public void Initialize(long orderId, Action<List<OrderHeaderType>> callbackAction)
		{
			this.orderId = orderId;
			initialize(callbackAction);
		}

		private void initialize(Action<List<OrderHeaderType>> callbackAction)
		{
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderHeaderFullUrl();
		}

		public async Task Execute()
		{
			OrderLookupRequest request = new OrderLookupRequest(null, null);
			// An order id takes precedence over store and cart. Fields are not cleared between
			// Initialize calls, so an instance once given an orderId keeps sending it even after
			// the store overload is used.
			if (orderId.HasValue)
			{
				request.orderId = orderId.Value;
			}
			else
			{
				if (storeId.HasValue)
				{
					request.storeId = storeId.Value;
				}

				// A null or empty barcode is left off the request rather than being sent as an
				// empty string.
				if (!string.IsNullOrEmpty(cartBarcode))
				{
					request.cartBarcode = cartBarcode;
				}
			}
			

			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<OrderHeaderResponse>(parameters, Callback);
		}

		private void Callback(OrderHeaderResponse response)
		{
			var headerTypes = new OrderHeaderTypeConverter().Convert(response.orders);
			callbackAction?.Invoke(headerTypes);
		}
	}
}
