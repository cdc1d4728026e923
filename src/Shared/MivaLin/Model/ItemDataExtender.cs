/*
 * Optional item id plus a type string, with a binary form for the custom serializer.
 */
using Shared;

namespace Shared.MivaLin.Model
{
    public class ItemDataExtender : ISerializable, IDeserializable<ItemDataExtender>
    {
        public long? id { get; set; }
        public string type { get; set; }
    
        public ItemDataExtender () {}

        public ItemDataExtender (long? id, string type)
        {
            this.id = id;
            this.type = type;
        }

        public virtual void Serialize(ISerializer serializer, int flags)
        {
            // A null id is written as -1.
            serializer.WriteLong(id ?? -1);
            serializer.WriteString(type);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            long readId = deserializer.ReadLong();
            // Any negative value, including -1, leaves id unchanged, so it stays null on a fresh
            // instance; 42 reads back as 42.
            if (readId >= 0)
            {
                id = readId;
            }
            type = deserializer.ReadString();
        }
    }
}
