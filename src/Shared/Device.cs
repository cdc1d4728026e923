/*
 * Holds a device's id, uuid, app version and customer id. It round-trips them through the
 * serializer by position, in the order id, uuid, appVersion, customerId, and both methods must
 * keep that order.
 */
namespace Shared
{
	public class Device : ISerializable, IDeserializable<Device>
	{
		#region Properties

		public long id { get; set; }
		public string uuid { get; set; }
		/// <summary>
		/// appVersion and customerId can be set only through the constructor or Deserialize; id and
		/// uuid stay publicly settable.
		/// </summary>
		public string appVersion { get; private set; }
		public string customerId { get; private set; }

		#endregion

		#region Constructors

		public Device()
		{
		}

		public Device(long id, string uuid, string appVersion, string customerId)
		{
			this.id = id;
			this.uuid = uuid;
			this.appVersion = appVersion;
			this.customerId = customerId;
		}

		#endregion

		#region Serialization methods

		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteLong(id);
			serializer.WriteString(uuid);
			serializer.WriteString(appVersion);
			serializer.WriteString(customerId);
		}

		public void Deserialize(IDeserializer deserializer)
		{
			id = deserializer.ReadLong();
			uuid = deserializer.ReadString();
			appVersion = deserializer.ReadString();
			customerId = deserializer.ReadString();
		}

		#endregion
	}
}
