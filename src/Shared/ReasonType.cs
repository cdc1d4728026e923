/*
 * Selectable reason entry with text, a selection flag, a priority and an id, written to and read
 * from saved state.
 */
namespace Shared
{
    public class ReasonType : ISerializable, IDeserializable<ReasonType>
    {
        public string value { get; set; }
        public bool isSelected { get; set; }
        public int priority { get; set; }
        public int id { get; set; }

        public ReasonType()
        {
        }

        public ReasonType(string value, bool isSelected, int priority, int id)
        {
            this.value = value;
            this.isSelected = isSelected;
            this.priority = priority;
            this.id = id;
        }

        /// <summary>
        /// Fields are written in a fixed order of string, bool, int, int, and Deserialize must read
        /// them back in that same order; changing only one of the two methods corrupts restored
        /// data.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(value);
            serializer.WriteBoolean(isSelected);
            serializer.WriteInt(priority);
            serializer.WriteInt(id);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            value = deserializer.ReadString();
            isSelected = deserializer.ReadBoolean();
            priority = deserializer.ReadInt();
            id = deserializer.ReadInt();
        }
    }
}
