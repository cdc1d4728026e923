/*
 * Guessed missing item that adds an item id, scanned barcode and suggested action to the inherited
 * description and quantity. ValidationDetailsContract lists these as possibleMissingItems.
 */
namespace Shared.MivaLin.Contracts.Model{

	public class GuessedItemContract : GuessedObjectContract
	{
		public string itemId { get; set; }
		public string scannedBarcode { get; set; }

		public GuessedItemActionContract action { get; set; }

		public GuessedItemContract() { }

		public GuessedItemContract(string description, long existingQuantity, string itemId, string scannedBarcode, GuessedItemActionContract action) : base(description, existingQuantity)
		{
			this.itemId = itemId;
			this.scannedBarcode = scannedBarcode;
			this.action = action;

	
		}
    }
}
