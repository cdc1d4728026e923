/*
 * Item data returned with its list of unattached weight samples. IProductParamsProvider reaches it
 * through getter methods, and the custom serializer writes it field by field.
 */
using System.Collections.Generic;
using Shared;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Model
{
    public class ItemSampleResponse : IProductParamsProvider, ISerializable, IDeserializable<ItemSampleResponse>
    {
        public string itemId { get; set; }
        public string barcode { get; set; }
        public string scannedBarcode { get; set; }
        public string description { get; set; }
        public List<UnattachedSample> samples { get; set; }

        public string getId()
        {
            return itemId;
        }

        public string getBarcode()
        {
            return barcode;
        }

        public string getScannedBarcode()
        {
            return scannedBarcode;
        }

        /// <summary>
        /// Values are read back by position, so this order must match Deserialize exactly: itemId,
        /// barcode, scannedBarcode, description, then the sample list.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(itemId);
            serializer.WriteString(barcode);
            serializer.WriteString(scannedBarcode);
            serializer.WriteString(description);
            serializer.WriteSerializableList(samples, flags);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            itemId = deserializer.ReadString();
            barcode = deserializer.ReadString();
            scannedBarcode = deserializer.ReadString();
            description = deserializer.ReadString();
            samples = deserializer.ReadDeserializableList<UnattachedSample>();
        }

        /// <summary>
        /// Parameterless constructor, so every field starts null.
        /// </summary>
        public ItemSampleResponse()
        {
        }
    }
}
