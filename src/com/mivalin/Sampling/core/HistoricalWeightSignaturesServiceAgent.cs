/*
 * Builds an ItemWeightSignatureRequest from the operator and optional store and sends it to the
 * URL from IServiceUrlProvider. It then converts the response's itemWeightSignatureTypes into
 * headers with the registered converter before calling the callback. Initialize must run first,
 * because Execute uses the URL and values it stores.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// The weight signatures this sampler recorded before, in the given store or in all stores.
	/// </summary>
	public class HistoricalWeightSignaturesServiceAgent : SmartResponseServiceAgentBase<ItemWeightSignatureResponse>, IHistoricalWeightSignaturesServiceAgent
	{
		private long operatorId;
		private long? storeId;
		private Action<List<ItemWeightSignatureHeader>> callback;
		private string url;

		public void Initialize(long operatorId, long? storeId, Action<List<ItemWeightSignatureHeader>> callback)
		{
			this.operatorId = operatorId;
			this.storeId = storeId;
			this.callback = callback;
			// The URL is looked up once per Initialize, not on each Execute.
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetHistoricalWeightSignaturesFullUrl();
		}

		public async Task Execute()
		{
			var request = new ItemWeightSignatureRequest(operatorId, storeId);
			await GeneralAsyncLoad(new HttpClientParameters(url, request), response =>
			{
				// The converter is looked up on each successful response.
				var converter = SmartResolver.GetInstance<IItemWeightSignatureHeaderConverter>();
				// With a null callback the converted list is dropped, but the conversion still
				// runs.
				callback?.Invoke(converter.Convert(response.itemWeightSignatureTypes));
			});
		}
	}
}
