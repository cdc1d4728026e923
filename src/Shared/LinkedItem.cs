/*
 * A barcode linked to an item id, with a description and a unit count, serialized as four fields
 * in a fixed order. getId returns null rather than itemId, so the product-params accessors
 * identify it by barcode alone.
 */
namespace Shared
{
    public class LinkedItem : IProductParamsProvider, ISerializable, IDeserializable<LinkedItem>
    {
        public string barcode { get; set; }
        public string itemId { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Plain int; nothing here checks its range or sign.
        /// </summary>
        public int units { get; set; }

        public LinkedItem()
        {

        }

        public LinkedItem(string barcode, string itemId, string description, int units)
        {
            this.barcode = barcode;
            this.itemId = itemId;
            this.description = description;
            this.units = units;
        }

        // Methods

        public string getId()
        {
            return null;
        }

        public string getBarcode()
        {
            return barcode;
        }

        public string getScannedBarcode()
        {
            return null;
        }

        // Serializable methods

        public void Serialize(ISerializer serializer, int flags)
        {
            // Four fields in this order; Deserialize reads them back in the same sequence.
            serializer.WriteString(barcode);
            serializer.WriteString(itemId);
            serializer.WriteString(description);
            serializer.WriteInt(units);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            // Must match Serialize's order: barcode, itemId, description, units.
            barcode = deserializer.ReadString();
            itemId = deserializer.ReadString();
            description = deserializer.ReadString();
            units = deserializer.ReadInt();
        }
    }
}
