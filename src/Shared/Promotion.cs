/*
 * Describes a promotion: id, description, minimum quantity, discounted price and barcode. Its
 * fields are serialized in a fixed order that Deserialize mirrors.
 */
using System;

namespace Shared
{
    public class Promotion : ISerializable, IDeserializable<Promotion>
    {
        public long? id { get; set; }
        public string description { get; set; }
        public double minimumQuantity { get; set; }
        public double discountedPrice { get; set; }
        public String barcode { get; set; }

        public Promotion()
        {

        }

        public Promotion(long? id, string description, double minimumQuantity, double discountedPrice, string barcode)
        {
            this.id = id;
            this.description = description;
            this.minimumQuantity = minimumQuantity;
            this.discountedPrice = discountedPrice;
            this.barcode = barcode;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // A null id is written as -1 because the long slot has no null marker; for example,
            // null is written as -1 and 42 as 42.
            serializer.WriteLong(this.id ?? -1);
            serializer.WriteString(this.description);
            serializer.WriteDouble(this.minimumQuantity);
            serializer.WriteDouble(this.discountedPrice);
            serializer.WriteString(this.barcode);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            var auxLong = deserializer.ReadLong();
            // Only non-negative values restore an id, so -1 and any other negative value come back
            // as null, and a negative id does not survive a round-trip.
            if (auxLong >= 0)
                this.id = auxLong;
            this.description = deserializer.ReadString();
            this.minimumQuantity = deserializer.ReadDouble();
            this.discountedPrice = deserializer.ReadDouble();
            this.barcode = deserializer.ReadString();
        }
    }
}
