/*
 * Loads a cart by its barcode through a service agent and stores the returned cart in the shared
 * weight-signature list model. On that callback it also clears the scanned item, the unattached
 * barcode and the chosen item, so the model then describes a cart scan rather than an item scan.
 * Initialize must precede ExecuteAsync.
 */
using Shared;
using MivaLin.ServiceAgent;
using System.Threading.Tasks;

namespace com.mivalin.Sampling.core;

public class GetCartActionHandler : ActionHandlerBase, IGetCartActionHandler
{
	private string cartBarcode;
	private IWeightSignatureListModelInspector weightSignatureListModelInspector;

	public void Initialize(string cartBarcode)
	{
		this.cartBarcode = cartBarcode;
		weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
	}

	public async Task<ActionHandlerOutcome> ExecuteAsync()
	{
		var serviceAgent = SmartResolver.GetInstance<IGetCartServiceAgent>();
		serviceAgent.Initialize(cartBarcode, callback);
		await base.ExecuteAsync(serviceAgent);
		return outcome;
	}

	private void callback(Cart cart)
	{
		weightSignatureListModelInspector.scannedCart = cart;
		IWeightSignatureListModelInspector modelInspector =
			SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
		modelInspector.scannedItemWeightSignature = null;
		modelInspector.unattachedSampleBarcode = null;
		modelInspector.chosenItemWeightSignature = null;
		generateOutcome();
	}

	private void generateOutcome()
	{
		outcome = ActionHandlerOutcome.Success;
	}
}
