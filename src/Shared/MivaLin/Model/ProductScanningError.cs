/*
 * Scanning error for one product, with an item id, the scanned barcode, a description and an
 * occurrence count, in the binary form used by the custom serializer.
 * ScanningErrorItemsToScannedItemsConverter turns lists of these into scanned items.
 */
using Newtonsoft.Json;
using Shared;

namespace Shared.MivaLin.Model
{
    public class ProductScanningError : ISerializable, IDeserializable<ProductScanningError>
    {
        public string itemId { get; set; }
        public string scannedBarcode { get; set; }
        public string description { get; set; }
        public int numOccurrences { get; set; }

        public ProductScanningError()
        {
        }
          
        /// <summary>
        /// Write order is three strings, then the int, and must match Deserialize.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(itemId);
            serializer.WriteString(scannedBarcode);
            serializer.WriteString(description);
            serializer.WriteInt(numOccurrences);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            itemId = deserializer.ReadString();
            scannedBarcode = deserializer.ReadString();
            description = deserializer.ReadString();
            numOccurrences = deserializer.ReadInt();
        }
    }
}
