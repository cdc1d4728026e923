using Shared;
using System.Collections.Generic;
using MivaLin.ServiceAgent;
using System.Threading.Tasks;

namespace com.mivalin.Sampling.core
{
	public class RemoveWeightSignaturesActionHandler : ActionHandlerBase, IRemoveWeightSignaturesActionHandler
	{
		/// <summary>
		/// The caller's list is held by reference and handed to the agent as is.
		/// </summary>
		private List<Sample> samples;
		private long samplerId;
		private string itemId, barcode;
		private long? storeId;
		/// <summary>
		/// Resolved in Initialize, so callback depends on Initialize having run first.
		/// </summary>
		private ISelectedItemWeightSignatureModelInspector selectedItemWeightSignatureModelInspector;

		/// <summary>
		/// Removes a set of samples from an item's weight signature through a service agent and
		/// copies the recomputed signature the agent returns into the shared selected-item model.
		/// Initialize stores the samples, sampler, item identifiers and store, and resolves the
		/// model before ExecuteAsync runs the agent through the base handler.
		/// </summary>
		public void Initialize(List<Sample> samples, long samplerId, string itemId, string barcode, long? storeId)
		{
			this.samples = samples;
			this.samplerId = samplerId;
			this.itemId = itemId;
			this.barcode = barcode;
			this.storeId = storeId;
			selectedItemWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var ServiceAgent = SmartResolver.GetInstance<IRemoveWeightSignaturesServiceAgent>();
			// Argument order follows the agent: itemId comes before barcode, the same as in
			// Initialize.
			ServiceAgent.Initialize(samples, samplerId, itemId, barcode, storeId, callback);
			await base.ExecuteAsync(ServiceAgent);
			return outcome;
		}

		/// <summary>
		/// Runs only when the service returns data; the outcome becomes Success only here,
		/// otherwise it stays as the base handler set it.
		/// </summary>
		private void callback(SampleItemWeightSignature sampleItemWeightSignature)
		{
			selectedItemWeightSignatureModelInspector.Samples = sampleItemWeightSignature.samples;
			selectedItemWeightSignatureModelInspector.NumberOfSamples = sampleItemWeightSignature.validSamplesCount;
			selectedItemWeightSignatureModelInspector.AverageWeight = sampleItemWeightSignature.avgWeight;
			selectedItemWeightSignatureModelInspector.STD = sampleItemWeightSignature.stdDev;
			// The item id and barcode written back are the request's own, so the model stays tied
			// to the item these samples were removed from.
			selectedItemWeightSignatureModelInspector.itemId = itemId;
			selectedItemWeightSignatureModelInspector.itemBarcode = barcode;
			generateOutcome();
		}

		private void generateOutcome()
		{
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
