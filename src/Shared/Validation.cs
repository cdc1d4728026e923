/*
 * A validation record with an array of detail entries plus the latest entry, written and read
 * through the project's own serializer interfaces.
 */
using System.Runtime.Serialization;

namespace Shared
{
    public class Validation : ISerializable, IDeserializable<Validation>
    {
        public ValidationDetails[] details { get; set; }

        public ValidationDetails lastValidation { get; set; }

        public Validation()
        {
        }

        public Validation(ValidationDetails[] details, ValidationDetails lastValidation)
        {
            this.details = details;
            this.lastValidation = lastValidation;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // The write order is the details array, then lastValidation. Deserialize reads them in
            // the same order, so the two methods must change together or the fields are read back
            // wrongly.
            serializer.WriteSerializableArray(details, flags);
            serializer.WriteSerializable(lastValidation, flags);
        }

        /// <summary>
        /// Replaces both fields with whatever the deserializer yields, in the order Serialize wrote
        /// them.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            details = deserializer.ReadDeserializableArray<ValidationDetails>();
            lastValidation = deserializer.ReadDeserializable<ValidationDetails>();
        }
    }
}
