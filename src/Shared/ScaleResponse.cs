/*
 * Wraps an optional scale error and serializes it as a single int.
 */
namespace Shared
{
    public class ScaleResponse: ISerializable, IDeserializable<ScaleResponse>
    {
        public ScaleError? error { get; set; }

        public ScaleResponse() { }

        public ScaleResponse(ScaleError? error)
        {
            this.error = error;
        }

        /// <summary>
        /// A null error is written as -1, otherwise as the enum's int value. On read, any negative
        /// number leaves error as it was, which is null on a fresh instance.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteInt(error == null ? -1 : (int) error.Value);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            var erroNumber = deserializer.ReadInt();
            if (erroNumber >= 0)
            {
                error = (ScaleError) erroNumber;
            }
        }
         
    }
}
