/*
 * Fetches an item's weight signature for a sampler through a service agent and loads it into the
 * shared selected-item model. A null response clears the model and keeps only the barcode, and
 * still counts as Success. Otherwise the description, samples, valid count, average and standard
 * deviation are copied, with the barcode standing in for a missing description. Initialize must
 * come before ExecuteAsync.
 */
using Shared;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
	public class SelectedWeightSignatureActionHandler : ActionHandlerBase, ISelectedWeightSignatureActionHandler
	{
		private long samplerId;
		private string barcode, itemId;
		private long? storeId;
		private ISelectedItemWeightSignatureModelInspector selectedItemWeightSignatureModelInspector;

		/// <summary>
		/// itemId defaults to null and is passed to the agent as given.
		/// </summary>
		public void Initialize(long samplerId, string barcode, long? storeId, string itemId = null)
		{
			this.samplerId = samplerId;
			this.barcode = barcode;
			this.itemId = itemId;
			this.storeId = storeId;
			selectedItemWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var ServiceAgent = SmartResolver.GetInstance<ISelectedWeightSignatureServiceAgent>();
			ServiceAgent.Initialize(samplerId, barcode, itemId, storeId, callback);
			await base.ExecuteAsync(ServiceAgent);
			return outcome;
		}

		private void callback(SampleItemWeightSignature sampleItemWeightSignature)
		{
			if(sampleItemWeightSignature == null)
			{
				// Clear runs before the barcode is set, so the barcode survives while the earlier
				// item's values are dropped.
				selectedItemWeightSignatureModelInspector.Clear();
				selectedItemWeightSignatureModelInspector.itemBarcode = barcode;
				generateOutcome();
				return;
			}
			// For example, a response whose description is null shows the barcode as the item
			// description.
			selectedItemWeightSignatureModelInspector.ItemDescription = sampleItemWeightSignature.description == null ? barcode : sampleItemWeightSignature.description;
			selectedItemWeightSignatureModelInspector.Samples = sampleItemWeightSignature.samples;
			selectedItemWeightSignatureModelInspector.NumberOfSamples = sampleItemWeightSignature.validSamplesCount;
			selectedItemWeightSignatureModelInspector.AverageWeight = sampleItemWeightSignature.avgWeight;
			selectedItemWeightSignatureModelInspector.STD = sampleItemWeightSignature.stdDev;
			selectedItemWeightSignatureModelInspector.itemBarcode = barcode;
			selectedItemWeightSignatureModelInspector.itemId = itemId;
			generateOutcome();
		}

		private void generateOutcome()
		{
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
