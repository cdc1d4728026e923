using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.Sampling.core
{
	public class SaveCartServiceAgent : SmartResponseServiceAgentBase<SaveCartsResponse>, ISaveCartServiceAgent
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
			await GeneralAsyncLoad(new HttpClientParameters(url, new SaveCartsRequest(carts)), response =>
				cartIdsCallback?.Invoke(response.cartIds ?? new List<long>()));
		}
	}
}
