/*
 * Pairs an id string with a code string and streams the two in that order, which Deserialize reads
 * back the same way.
 */
namespace Shared
{
	public class ItemIdentifier : ISerializable, IDeserializable<ItemIdentifier>
	{
		public string id 			{ get; set;}
		public string code			{ get; set;}

		public ItemIdentifier () {}

		public ItemIdentifier (string id, string code)
		{
			this.id = id;
			this.code = code;
		}

		public void Serialize (ISerializer serializer, int flags)
		{
			serializer.WriteString (id);
			serializer.WriteString (code);
		}

		public void Deserialize (IDeserializer deserializer)
		{
			id = deserializer.ReadString ();
			code = deserializer.ReadString ();
		}
	}
}
