/*
 * Looks up weight signature headers for a barcode, optionally scoped to a store and tagged with
 * how the barcode was entered. TResponse carries THeader items and linked items. Initialize stores
 * the inputs and resolves the URL and header converter, Execute posts the request, and
 * successCallback trims and converts the headers. Linked-item warnings become thrown exceptions.
 */
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
	public class ItemWeightSignatureServiceAgent<TResponse, THeader> : SmartResponseServiceAgentBase<TResponse>, IItemWeightSignatureServiceAgent 
		where TResponse : ItemWeightSignatureResponseBase<THeader>
		where THeader : ItemWeightSignatureHeaderContract
	{
		protected string barcode;
		protected BarcodeEntryAction? entryMethod;
		protected long? storeId;
		
		protected Action<List<ItemWeightSignatureHeader>> callbackAction;

		private LinkedItemConverter linkedItemConverter;

		protected IItemWeightSignatureHeaderConverter itemWeightSignatureHeaderConverter;
		
		private string url;

		public virtual void Initialize(string barcode, long? storeId, Action<List<ItemWeightSignatureHeader>> callbackAction, BarcodeEntryAction? entryMethod)
		{
			this.barcode = barcode;
			this.entryMethod = entryMethod;
			this.storeId = storeId;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetItemWeightSignatureFullUrl();

			linkedItemConverter = new LinkedItemConverter();
			// The header converter comes from the resolver rather than being constructed here, so
			// which implementation runs depends on what is registered.
			itemWeightSignatureHeaderConverter = SmartResolver.GetInstance<IItemWeightSignatureHeaderConverter>();
		}

		public  async Task Execute()
		{
			var entryMethodString = (string)null;
			// A null entry method is sent as null. Otherwise the enum's ToString text is sent.
			if (entryMethod != null)
			{
				entryMethodString = entryMethod.ToString();
			}
			ItemWeightSignatureRequest request = new ItemWeightSignatureRequest(barcode, storeId, entryMethodString);
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<TResponse>(parameters, successCallback);
		}

		protected virtual void successCallback(TResponse response)
		{
			var weights = response.itemWeightSignatureTypes;
			var convertedWeights = new List<ItemWeightSignatureHeaderContract>();
			foreach (var weight in weights)
			{
				// Descriptions are trimmed in place on the response objects, so the response
				// itself is modified. A null description stays null.
				weight.description = weight.description?.Trim();
				convertedWeights.Add(weight);
			}

			callbackAction?.Invoke(itemWeightSignatureHeaderConverter.Convert(convertedWeights));
		}

		protected override bool ReportWarning(SmartWarning smartWarning, Action<TResponse> successCallback, TResponse response)
		{
			// Only a LINKED_ITEM warning that also carries at least one linked item is thrown as
			// LinkedItemSmartWarning with the converted items. Every other warning, including
			// LINKED_ITEM with a null or empty list, falls through to the base handling.
			if(smartWarning.code == ErrorCode.LINKED_ITEM && response.linkedItems != null && response.linkedItems.Count > 0)
			{
				throw new LinkedItemSmartWarning(smartWarning, linkedItemConverter.Convert(response.linkedItems));
			}

			return base.ReportWarning(smartWarning, successCallback, response);
		}
	}
}
