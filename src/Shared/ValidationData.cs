/*
 * Pairs a measured weight with the scale's response and serializes them as a double followed by
 * the nested ScaleResponse, reading them back in that order.
 */
namespace Shared
{
    public class ValidationData : ISerializable, IDeserializable<ValidationData>
    {
        public double weight { get; set; }
        public ScaleResponse scaleResponse { get; set; }

        public ValidationData() { }

        public ValidationData(double weight, ScaleResponse scaleResponse)
        {
            this.weight = weight;
            this.scaleResponse = scaleResponse;
        }

        /// <summary>
        /// scaleResponse goes to WriteSerializable as it is; ScaleResponse encodes its own absent
        /// error as -1.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(weight);
            serializer.WriteSerializable(scaleResponse, flags);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            weight = deserializer.ReadDouble();
            scaleResponse = deserializer.ReadDeserializable<ScaleResponse>();
        }
    }
}
