/*
 * Reports a problem with one barcode through error text, a description, an image name and a
 * numeric code. SmartOrderContract gathers these in itemErrors beside the scanned items.
 */
namespace Shared.MivaLin.Contracts.Model{
public class ItemErrorContract {
	public string barcode { get; set; }
	public string error { get; set; }
	public string description { get; set; }
	public string imageName { get; set; }
	public int errorCode { get; set; }

	public ItemErrorContract() {}

	public ItemErrorContract(string barcode, string error, string description, string imageName, int errorCode) {
		this.barcode = barcode;
		this.error = error;
		this.description = description;
		this.imageName = imageName;
		this.errorCode = errorCode;
	}
}
}
