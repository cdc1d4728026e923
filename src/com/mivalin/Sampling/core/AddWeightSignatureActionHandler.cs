/*
 * Sends a new weight sample for an item to a service agent and, when the agent hands back the
 * item's updated weight signature, copies its samples, valid count, average and standard deviation
 * into the shared selected-item model. Initialize must run before ExecuteAsync, because it stores
 * the inputs and resolves the model inspector that callback writes to. ExecuteAsync then returns
 * whatever outcome holds once the base run finishes.
 */
using Shared;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
	public class AddWeightSignatureActionHandler : ActionHandlerBase, IAddWeightSignatureActionHandler
	{
		private double weight;
		private long samplerId;
		private string barcode;
		private long? storeId;
		private string itemId;
		private ISelectedItemWeightSignatureModelInspector selectedItemWeightSignatureModelInspector;

		public void Initialize(double weight, long samplerId, string barcode, long? storeId, string itemId = null)
		{
			this.weight = weight;
			this.samplerId = samplerId;
			this.barcode = barcode;
			this.storeId = storeId;
			this.itemId = itemId;
			selectedItemWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var ServiceAgent = SmartResolver.GetInstance<IAddWeightSignatureServiceAgent>();
			// Arguments follow the agent's order, with itemId ahead of barcode, which differs from
			// the order in this class's Initialize.
			ServiceAgent.Initialize(weight, samplerId, itemId, barcode, storeId, callback);
			await base.ExecuteAsync(ServiceAgent);
			return outcome;
		}

		private void callback(SampleItemWeightSignature sampleItemWeightSignature)
		{
			selectedItemWeightSignatureModelInspector.Samples = sampleItemWeightSignature.samples;
			selectedItemWeightSignatureModelInspector.NumberOfSamples = sampleItemWeightSignature.validSamplesCount;
			selectedItemWeightSignatureModelInspector.AverageWeight = sampleItemWeightSignature.avgWeight;
			selectedItemWeightSignatureModelInspector.STD = sampleItemWeightSignature.stdDev;
			// Barcode and item id come from this handler's own inputs, not from the response, so
			// the model keeps the identifiers the request was made with.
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
