/*
 * Abstract base pairing a description with an existing quantity, written as a string and then a
 * long. Subclasses may override Serialize and Deserialize, but any override has to keep the two in
 * matching order.
 */
namespace Shared
{ 
    public  abstract class GuessedObject : ISerializable, IDeserializable<GuessedObject>
    {
        public string description { get; set; }
        public long existingQuantity { get; set; }
         
        protected GuessedObject()
        {
        }

        protected GuessedObject(string description, long existingQuantity)
        {
            this.description = description;
            this.existingQuantity = existingQuantity;
        }

        public virtual void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteString(description);
            serializer.WriteLong(existingQuantity);
        }

        public virtual void Deserialize(IDeserializer deserializer)
        {
            description = deserializer.ReadString();
            existingQuantity = deserializer.ReadLong();
        }
    } 
}
