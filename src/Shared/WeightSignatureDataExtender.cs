/*
 * Holds weight signature data: the vsc string, samples, average weight, standard deviation and
 * learned reliability. It serializes these in a fixed order.
 */
using System.Collections.Generic;

namespace Shared
{
    public class WeightSignatureDataExtender : ISerializable, IDeserializable<WeightSignatureDataExtender>
    {
        public string vsc { get; set; }
        public List<Sample> samples { get; set; }
        public double avgWeight { get; set; }
        public double stdDev { get; set; }
        public Reliability learnedReliability { get; set; }

        public WeightSignatureDataExtender()
        {
            
        }

        public WeightSignatureDataExtender(string vsc, List<Sample> samples, double avgWeight, double stdDev, Reliability learnedReliability)
        {
            this.vsc = vsc;
            this.samples = samples;
            this.avgWeight = avgWeight;
            this.stdDev = stdDev;
            this.learnedReliability = learnedReliability;
        }

        /// <summary>
        /// Virtual, so a subclass can extend the payload; Serialize and Deserialize must keep the
        /// same order (vsc, samples, average, deviation, reliability) for a round-trip.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(vsc);
            serializer.WriteSerializableList(samples, flags);
            serializer.WriteDouble(avgWeight);
            serializer.WriteDouble(stdDev);
            serializer.WriteEnum(learnedReliability);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            vsc = deserializer.ReadString();
            samples = deserializer.ReadDeserializableList<Sample>();
            avgWeight = deserializer.ReadDouble();
            stdDev = deserializer.ReadDouble();
            learnedReliability = deserializer.ReadEnum<Reliability>();
        }
    }
}
