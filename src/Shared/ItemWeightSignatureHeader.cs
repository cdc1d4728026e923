/*
 * Summary of an item's weight signature: id, barcode, description, count of valid samples, average
 * weight and standard deviation. It reports its id and barcode through the product-params
 * accessors and never a scanned barcode. Serialize and Deserialize move the six fields in a fixed
 * order. Both are virtual, so a subclass that overrides them must keep these six first and in
 * order for the stream to read back correctly.
 */
namespace Shared
{
    public class ItemWeightSignatureHeader : IProductParamsProvider, ISerializable, IDeserializable<ItemWeightSignatureHeader>
    {
        public string id { get; set; }
        public string barcode { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Stored as given; nothing here derives it from a sample list.
        /// </summary>
        public int validSamplesCount { get; set; }
        public double avgWeight { get; set; }
        public double stdDev { get; set; }

        public ItemWeightSignatureHeader()
        {

        }

        public ItemWeightSignatureHeader(string id, string barcode, string description, int validSamplesCount, double avgWeight, double stdDev)
        {
            this.id = id;
            this.barcode = barcode;
            this.description = description;
            this.validSamplesCount = validSamplesCount;
            this.avgWeight = avgWeight;
            this.stdDev = stdDev;
        }

        // Methods

        public string getId()
        {
            return id;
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

        public virtual void Serialize(ISerializer serializer, int flags)
        {
            // Six fields in this order; Deserialize reads them back identically.
            serializer.WriteString(id);
            serializer.WriteString(barcode);
            serializer.WriteString(description);
            serializer.WriteInt(validSamplesCount);
            serializer.WriteDouble(avgWeight);
            serializer.WriteDouble(stdDev);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            // Mirrors Serialize's order: the three strings, then the int, then the two doubles.
            id = deserializer.ReadString();
            barcode = deserializer.ReadString();
            description = deserializer.ReadString();
            validSamplesCount = deserializer.ReadInt();
            avgWeight = deserializer.ReadDouble();
            stdDev = deserializer.ReadDouble();
		}
    }
}
