/*
 * Abstract base for validator results, holding probability, score, status and reason. Subclasses
 * such as TrustLevelValidatorResult add no fields and inherit this serialization as is.
 */
using Shared;

namespace Shared.MivaLin.Model
{
    public abstract class  ValidatorResult : ISerializable, IDeserializable<ValidatorResult>
    {
        public double probability { get; set; }
        public double score { get; set; }
        public ValidationStatus status { get; set; }
        public ValidationReason validationReason { get; set; }

        /// <summary>
        /// Virtual, so a subclass with extra fields can write them after these four, and its
        /// Deserialize must then read them in the same order.
        /// </summary>
        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(probability);
            serializer.WriteDouble(score);
            serializer.WriteEnum(status);
            serializer.WriteEnum(validationReason);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            probability = deserializer.ReadDouble();
            score = deserializer.ReadDouble();
            status = deserializer.ReadEnum<ValidationStatus>();
            validationReason = deserializer.ReadEnum<ValidationReason>();
        }
    }
}
