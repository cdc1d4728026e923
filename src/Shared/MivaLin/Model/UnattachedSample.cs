/*
 * One weight sample with a barcode and an optional sampler id, serialized as a double, a string
 * and a long.
 */
using Shared;

namespace Shared.MivaLin.Model
{
    public class UnattachedSample : ISerializable, IDeserializable<UnattachedSample>
    {
        public double weight { get; set; }
        public string barcode { get; set; }
        public long? samplerId { get; set; }

        public UnattachedSample() { }

        public UnattachedSample(double weight, string barcode, long samplerId)
        {
            this.weight = weight;
            this.barcode = barcode;
            this.samplerId = samplerId;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(weight);
            serializer.WriteString(barcode);
            // A null samplerId is written as -1.
            serializer.WriteLong(samplerId ?? -1);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            weight = deserializer.ReadDouble();
            barcode = deserializer.ReadString();
            var readSamplerId = deserializer.ReadLong();
            // Negative values leave samplerId unchanged, so -1 reads back as null on a new
            // instance, while 7 reads back as 7.
            if (readSamplerId >= 0)
            {
                samplerId = readSamplerId;
            }
        }
    }
}
