using System.Threading.Tasks;
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Puts the weight read from the scanned box into the cart screen's inspector. A failure leaves
	/// the outcome Failed without a popup; the cart screen shows its own alert.
	/// </summary>
	public class GetWeightFromBoxActionHandler : ActionHandlerBase, IGetWeightFromBoxActionHandler
	{
		private string barcode;

		public void Initialize(string barcode)
		{
			this.barcode = barcode;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IGetWeightFromBoxServiceAgent>();
			serviceAgent.Initialize(barcode, callback);
			await base.ExecuteAsync(serviceAgent);
			return outcome;
		}

		private void callback(double weight)
		{
			SmartResolver.GetInstance<ISamplingScanCartModelInspector>().scannedWaveWeight = weight;
			outcome = ActionHandlerOutcome.Success;
		}

		protected override void ReportError(SmartException smartException)
		{
			outcome = ActionHandlerOutcome.Failed;
		}
	}
}
