/*
 * Records how a barcode entered an order as an action and a reason.
 */
namespace Shared.MivaLin.Contracts.Model{
public class BarcodeEntryMethodContract {
	public BarcodeEntryActionContract action {get;set;}
	public BarcodeEntryReasonContract reason {get;set;}

	public BarcodeEntryMethodContract() { }

	/// <summary>
	/// A bare new BarcodeEntryMethodContract() binds to the parameterless constructor, so SCANNED
	/// and ORDER apply only when at least one argument is given.
	/// </summary>
	public BarcodeEntryMethodContract(BarcodeEntryActionContract action = BarcodeEntryActionContract.SCANNED, BarcodeEntryReasonContract reason = BarcodeEntryReasonContract.ORDER) { 
		this.action = action;
		this.reason = reason;
	}
}
}
