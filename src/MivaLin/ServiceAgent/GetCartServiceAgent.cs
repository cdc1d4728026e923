/*
 * Looks up a cart by its barcode and returns the converted cart through a callback. Initialize
 * must run first because it stores the barcode and resolves the endpoint URL that Execute uses.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
	public class GetCartServiceAgent : SmartResponseServiceAgentBase<CartServiceResponse>, IGetCartServiceAgent
	{
		private string cartBarcode;
		private Action<Cart> callbackAction;
		private string url;

		public void Initialize(string cartBarcode, Action<Cart> callbackAction)
		{
			this.cartBarcode = cartBarcode;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetCartFullURL();
		}

		public async Task Execute()
		{
			ScanCartRequest request = new ScanCartRequest(cartBarcode);
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<CartServiceResponse>(parameters, callback);
		}

		private void callback(CartServiceResponse response)
		{
			// Only the cart part of the response is converted and passed on to the caller's
			// action.
			var cart = new CartConverter().Convert(response.cart);
			callbackAction?.Invoke(cart);
		}
	}
}
