/*
 * Error entry for one scanned barcode, holding a message, description, image name and numeric
 * code. It serializes as five fields in a fixed order. Equality and hashing look only at the
 * barcode, so two entries for the same barcode count as duplicates in a set or dictionary even
 * when their messages or codes differ. getBarcode returns the barcode, while getId and
 * getScannedBarcode both return null.
 */
namespace Shared
{
    public class ItemErrorDto : IProductParamsProvider, ISerializable, IDeserializable<ItemErrorDto>
    {
        public string barcode { get; set; }
        public string error { get; set; }
        public string description { get; set; }
        public string imageName { get; set; }
        /// <summary>
        /// Appends ".png" to imageName. A null imageName gives just ".png", because string
        /// concatenation treats null as empty.
        /// </summary>
        public string imageFullName { get { return imageName + ".png"; } }
        public int errorCode { get; set; }

        public ItemErrorDto()
        {

        }

        public ItemErrorDto(string barcode, string error, string description, string imageName, int errorCode)
        {
            this.barcode = barcode;
            this.error = error;
            this.description = description;
            this.imageName = imageName;
            this.errorCode = errorCode;
        }

        public override bool Equals(object obj)
        {
            ItemErrorDto other = obj as ItemErrorDto;
            // Compares barcode only, so entries whose barcodes are both null are equal.
            return other != null && other.barcode == this.barcode;
        }

        public override int GetHashCode()
        {
            // Matches Equals by hashing only the barcode; a null barcode hashes to 0.
            return barcode == null ? 0 : barcode.GetHashCode();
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
            // Five fields in this order; Deserialize must read them back in the same sequence.
            serializer.WriteString(barcode);
            serializer.WriteString(error);
            serializer.WriteString(description);
            serializer.WriteString(imageName);
            serializer.WriteInt(errorCode);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            barcode = deserializer.ReadString();
            error = deserializer.ReadString();
            description = deserializer.ReadString();
            imageName = deserializer.ReadString();
            errorCode = deserializer.ReadInt();
        }
    }
}
