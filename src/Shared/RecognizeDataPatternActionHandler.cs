/*
 * Asks a service agent to classify scanned barcode data and maps the returned pattern to an
 * outcome. An error outcome is reported as DataPatternCart, and a network failure as Offline. In
 * both cases the base reporting is bypassed.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class RecognizeDataPatternActionHandler : ActionHandlerBase, IRecognizeDataPatternActionHandler
	{       
		private string barcodeData;

		public void initialize(string barcodeData)
		{
			this.barcodeData = barcodeData;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IRecognizeDataPatternServiceAgent>();
			serviceAgent.initialize(barcodeData, successCallback);

			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void successCallback(DataPatternType dataPattern)
		{
			switch (dataPattern)
			{
				case DataPatternType.Cart:
					outcome = ActionHandlerOutcome.DataPatternCart;
					break;
				case DataPatternType.Item:
					outcome = ActionHandlerOutcome.DataPatternItem;
					break;
				case DataPatternType.Wave:
					outcome = ActionHandlerOutcome.DataPatternWave;
					break;
				case DataPatternType.Order:
				    outcome = ActionHandlerOutcome.DataPatternOrder;
				    break;
				// A pattern with no case here leaves outcome unchanged.
				default: break;
			}
		}

		protected override void ReportError(SmartException smartException){
			// Any reported error sets the outcome to DataPatternCart, and base.ReportError is not
			// called.
			outcome = ActionHandlerOutcome.DataPatternCart;
		}

		protected override void handleNetworkException(SmartException smartException)
		{
			outcome = ActionHandlerOutcome.Offline;
		}
	}
}
