/*
 * Runs the historical weight signatures service agent with the operator and optional store given
 * to initialize, so initialize must come first. The converted list goes into the shared
 * IWeightSignatureListModelInspector singleton and the outcome becomes Success. When the request
 * fails, outcome stays whatever the base class leaves.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Loads the sampler's recent weight signatures into the list inspector; with
	/// skipErrorHandling a failure stays silent.
	/// </summary>
	public class HistoricalWeightSignaturesActionHandler : ActionHandlerBase, IHistoricalWeightSignaturesActionHandler
	{
		private long operatorId;
		private long? storeId;
		private bool skipErrorHandling;

		public void initialize(long operatorId, long? storeId, bool skipErrorHandling = false)
		{
			this.operatorId = operatorId;
			this.storeId = storeId;
			this.skipErrorHandling = skipErrorHandling;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IHistoricalWeightSignaturesServiceAgent>();
			serviceAgent.Initialize(operatorId, storeId, callback);
			await base.ExecuteAsync(serviceAgent);
			return outcome;
		}

		private void callback(List<ItemWeightSignatureHeader> weightSignatures)
		{
			// Replaces the whole list, so screens reading the inspector see only the latest load.
			SmartResolver.GetInstance<IWeightSignatureListModelInspector>().weightSignatures = weightSignatures;
			outcome = ActionHandlerOutcome.Success;
		}

		protected override void ReportError(SmartException smartException)
		{
			// Even when skipped, base.ExecuteAsync still finishes and ExecuteAsync returns the
			// outcome as it is.
			if (!skipErrorHandling)
				base.ReportError(smartException);
		}
	}
}
