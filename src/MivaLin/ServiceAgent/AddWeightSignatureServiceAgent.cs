/*
 * Sends one weight sample for an item to the service and hands back the converted sample signature
 * through a callback. Initialize stores the sample values and resolves the endpoint URL, so it
 * must run before Execute. Execute builds the request from those fields and passes callback to the
 * inherited GeneralAsyncLoad, which hands the typed response to callback.
 */
using System.Threading.Tasks;
using System;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
	public class AddWeightSignatureServiceAgent : SmartResponseServiceAgentBase<ItemWeightSignatureSamplesResponse>,
		IAddWeightSignatureServiceAgent
	{
		private long samplerId;
		private string barcode;
		private string itemId;
		private double weight;
		private long? storeId;
		private Action<SampleItemWeightSignature> callbackAction;
		private string url;
		
		public void Initialize(
			double weight,
			long samplerId,
			string itemId,
			string barcode,
			long? storeId,
			Action<SampleItemWeightSignature> callbackAction)
		{
			this.samplerId = samplerId;
			this.barcode = barcode;
			this.itemId = itemId;
			this.weight = weight;
			this.storeId = storeId;
			this.callbackAction = callbackAction;
			// The URL is looked up once here rather than on each Execute, so an Execute without a
			// prior Initialize would build its parameters with a null URL.
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAddWeightSignatureFullUrl();
		}

		public async Task Execute()
		{
			AddItemWeightSignatureRequest request = new AddItemWeightSignatureRequest(weight, samplerId, itemId, barcode, storeId);
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<ItemWeightSignatureSamplesResponse>(parameters, callback);
		}

		private void callback(ItemWeightSignatureSamplesResponse response)
		{
			SampleItemWeightSignatureContract sampleItemWeightSignature = response.itemWeightSignatureSampleType;
			// Only the itemWeightSignatureSampleType part of the response is converted. With a
			// null callbackAction the converted result is simply dropped.
			callbackAction?.Invoke(new SampleItemWeightSignatureConverter().Convert(sampleItemWeightSignature));
		}
	}
}
