/*
 * Describes a box with its online state and attached Scale; serialization nests the Scale through
 * WriteSerializable between the flag and the description.
 */
using Shared;
using Android.OS;

namespace Shared {
public class SmartBox : ISerializable, IDeserializable<SmartBox> {
	public long id {get; set;}
	public bool online {get; set;}
	public Scale scale {get; set;}
	public string description {get; set;}

	public SmartBox() {
	}

	public SmartBox(long id, bool online, Scale scale, string description) {
		this.id = id;
		this.online = online;
		this.scale = scale;
		this.description = description;
	}

	public void Serialize(ISerializer serializer, int flags) {
		serializer.WriteLong(id);
		serializer.WriteBoolean(online);
		serializer.WriteSerializable(scale, flags);
		serializer.WriteString(description);
	}

	/// <summary>
	/// Reads the fields in the order Serialize writes them.
	/// </summary>
	public void Deserialize(IDeserializer deserializer) {
		id = deserializer.ReadLong();
		online = deserializer.ReadBoolean();
		scale = deserializer.ReadDeserializable<Scale>();
		description = deserializer.ReadString();
	}

}
}
