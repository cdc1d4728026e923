/*
 * Adds an item id, the scanned barcode and a GuessedItemAction to GuessedObject, and exposes them
 * through IProductParamsProvider.
 */
namespace Shared
{
	public class GuessedItem : GuessedObject, IProductParamsProvider, IDeserializable<GuessedItem>
    {

        public string itemId { get; set; }
        public string scannedBarcode { get; set; }
		public GuessedItemAction action { get; set; }

        public GuessedItem()
        {
        }

        public GuessedItem(string description, long existingQuantity, string itemId, string scannedBarcode, GuessedItemAction action) : base(description, existingQuantity)
        {
            this.itemId = itemId;
            this.scannedBarcode = scannedBarcode;
			this.action = action;
        }

        /// <summary>
        /// getBarcode and getScannedBarcode both return scannedBarcode, so the provider sees a
        /// single barcode.
        /// </summary>
        public string getBarcode()
        {
            return scannedBarcode;
        }

        public string getId()
        {
            return itemId;
        }

        public string getScannedBarcode()
        {
            return getBarcode();
        }

		/// <summary>
		/// Base fields are written first, then these three. Deserialize reads them in the same
		/// order, with the action read back as an enum.
		/// </summary>
		public override void Serialize (ISerializer serializer, int flags)
        {
			base.Serialize (serializer, flags);
			serializer.WriteString(itemId);
			serializer.WriteString(scannedBarcode);
			serializer.WriteEnum(action);
        }

		public override void Deserialize (IDeserializer deserializer)
        {
			base.Deserialize (deserializer);
			itemId = deserializer.ReadString();
			scannedBarcode = deserializer.ReadString();
			action = deserializer.ReadEnum<GuessedItemAction>();
        }
    }
}
