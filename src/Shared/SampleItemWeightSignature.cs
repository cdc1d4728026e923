/*
 * Extends the item weight signature header with the list of samples behind it. Serialize writes
 * the header fields first and the sample list after, and Deserialize reads them back in that same
 * order.
 */
using System.Collections.Generic;

namespace Shared
{
    public class SampleItemWeightSignature : ItemWeightSignatureHeader
    {
        public List<Sample> samples { get; set; }


        public SampleItemWeightSignature() { }

        public SampleItemWeightSignature(string id, string barcode, string description, int validSamplesCount, double avgWeight, double stdDev, List<Sample> samples)
            : base(id, barcode, description, validSamplesCount, avgWeight, stdDev)
        {
            this.samples = samples;
        }

        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteSerializableList(samples, flags);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            samples = deserializer.ReadDeserializableList<Sample>();
        }
    }
}
