using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Saves the carts with their measured tare weight and type; the service answers with the
	/// carts' ids in the same order.
	/// </summary>
	public class SaveCartServiceAgent : ServiceAgentBase<List<long>>, ISaveCartServiceAgent
	{
		private Cart[] carts;
		private Action<List<long>> cartIdsCallback;
		private string url;

		public void initialize(Cart[] carts, Action<List<long>> cartIdsCallback)
		{
			this.carts = carts;
			this.cartIdsCallback = cartIdsCallback;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetSaveCartFullURL();
		}

		public async Task Execute()
		{
			var request = carts.Select(c => new CartContract(c.id, c.barcode, c.weight, null,
				c.type == null ? (CartTypeContract?)null : c.type == CartType.Basket ? CartTypeContract.BASKET : CartTypeContract.TROLLEY)).ToList();
			await GeneralAsyncLoad(new HttpClientParameters(url, request), ids => cartIdsCallback?.Invoke(ids ?? new List<long>()));
		}
	}
}
