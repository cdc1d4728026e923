/*
 * Holds an optional reliability value that keeps its null state when saved and restored.
 */
namespace Shared
{
    public class Score : ISerializable, IDeserializable<Score>
    {
        public int? reliability { get; set; }

        public Score()
        {
        }

        public Score(int? reliability)
        {
            this.reliability = reliability;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // Null is written as -1. On read, any negative value leaves reliability unset, so null
            // comes back as null, and so does any stored negative number.
            serializer.WriteInt(reliability ?? -1);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            int storedReliability = deserializer.ReadInt();
            if (storedReliability >= 0)
            {
                reliability = storedReliability;
            }
        }
    }
}
