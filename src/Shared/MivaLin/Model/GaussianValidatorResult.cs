/*
 * Extends ValidatorResult with a gross weight, a real weight and a standard deviation, each stored
 * as a double.
 */
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Model
{
    public class GaussianValidatorResult : ValidatorResult, ISerializable, IDeserializable<GaussianValidatorResult>
    {

        public double grossWeight { get; set; }

        public double realWeight { get; set; }

        public double stdDev { get; set; }

        public GaussianValidatorResult()
        {

        }

        public GaussianValidatorResult(double grossWeight, double realWeight, double stdDev)
        {
            this.grossWeight = grossWeight;
            this.realWeight = realWeight;
            this.stdDev = stdDev;
        }

        /// <summary>
        /// Base fields go first, then grossWeight, realWeight and stdDev. Deserialize reads them
        /// back in that same order, so the two methods must change together.
        /// </summary>
        public override void Serialize(ISerializer serializer, int flags)
        {
            base.Serialize(serializer, flags);
            serializer.WriteDouble(grossWeight);
            serializer.WriteDouble(realWeight);
            serializer.WriteDouble(stdDev);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            grossWeight = deserializer.ReadDouble();
            realWeight = deserializer.ReadDouble();
            stdDev = deserializer.ReadDouble();
        }
    }
}
