/*
 * Deletes a set of weight samples for an item and returns the sample signature carried in the
 * response. Initialize keeps the caller's samples list and resolves the URL. Execute converts the
 * list and builds the delete request from it and the item fields.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using System;
using Shared.MivaLin.Contracts.Model;

namespace MivaLin.ServiceAgent
{
	public class RemoveWeightSignaturesServiceAgent : SmartResponseServiceAgentBase<ItemWeightSignatureSamplesResponse>, IRemoveWeightSignaturesServiceAgent
	{
		private List<Sample> samples;
		private long samplerId;
		private string itemId;
		private string barcode;
		private long? storeId;

		private Action<SampleItemWeightSignature> callbackAction;
		private string url;


		public void Initialize(List<Sample> samples, long samplerId, string itemId, string barcode, long? storeId, Action<SampleItemWeightSignature> callbackAction)
		{
			// The list is stored by reference, not copied, so items added or removed before
			// Execute are included in what is sent.
			this.samples = samples;
			this.samplerId = samplerId;
			this.itemId = itemId;
			this.barcode = barcode;
			this.storeId = storeId;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDeleteItemWeightSignaturesFullUrl();
		}

		public async Task Execute()
		{
			DeleteItemWeightSignatureRequest deleteItemWeightSignatureRequest = 
				new DeleteItemWeightSignatureRequest(new SamplesConverter().Convert(samples), samplerId, itemId, barcode, storeId);
			HttpClientParameters parameters = new HttpClientParameters(url, deleteItemWeightSignatureRequest);
			await GeneralAsyncLoad<ItemWeightSignatureSamplesResponse>(parameters, callback);
		}

		private void callback(ItemWeightSignatureSamplesResponse response)
		{
			SampleItemWeightSignatureContract sampleItemWeightSignature = response.itemWeightSignatureSampleType;
			// Only itemWeightSignatureSampleType is converted. Without a callbackAction the result
			// is discarded.
			callbackAction?.Invoke(new SampleItemWeightSignatureConverter().Convert(sampleItemWeightSignature));
		}
	}
}
