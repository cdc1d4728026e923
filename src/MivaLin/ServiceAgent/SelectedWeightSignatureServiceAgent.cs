/*
 * Fetches the weight signature sample set for an item chosen by sampler, barcode and item id,
 * optionally per store, and returns it converted. Initialize stores these values and resolves the
 * URL. Execute builds the request, and callback trims the description before conversion.
 */
using Shared;
using System.Threading.Tasks;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Responses;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Model;
using System;

namespace MivaLin.ServiceAgent
{
	public class SelectedWeightSignatureServiceAgent : SmartResponseServiceAgentBase<ItemWeightSignatureSamplesResponse>, ISelectedWeightSignatureServiceAgent
	{
		private long samplerId;
		private string barcode;
		private string itemId;
		private long? storeId;
		private Action<SampleItemWeightSignature> callbackAction;
		private string url;

		public void Initialize(
			long samplerId,
			string barcode,
			string itemId,
			long? storeId,
			Action<SampleItemWeightSignature> callbackAction)
		{
			this.samplerId = samplerId;
			this.barcode = barcode;
			this.itemId = itemId;
			this.storeId = storeId;
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetItemForSampleFullURL();
		}

		public async Task Execute()
		{
			// Barcode and item id are swapped relative to Initialize's parameter order, and the
			// last argument is passed as null.
			ItemWeightSignatureRequest request = new ItemWeightSignatureRequest(samplerId, itemId, barcode, storeId, null);
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<ItemWeightSignatureSamplesResponse>(parameters, callback);
		}
		
		private void callback(ItemWeightSignatureSamplesResponse response)
		{
			SampleItemWeightSignatureContract sampleItemWeightSignature = response.itemWeightSignatureSampleType;
			// The trim happens in place on the response contract before conversion. A null
			// description stays null.
			sampleItemWeightSignature.description  = sampleItemWeightSignature.description?.Trim();
			callbackAction?.Invoke(new SampleItemWeightSignatureConverter().Convert(sampleItemWeightSignature));
		}
	}
}
