/*
 * Holds an app user's id, name, uuid, app version, trust level and membership, and writes these to
 * and reads them from the project's serializer. The reader takes values by position, so Serialize
 * and Deserialize must keep the same field order. The type is marked obsolete in favour of Device
 * and Shopper.
 */
using System;

namespace Shared
{
	[Obsolete("AppUser is deprecated, please use Device / Shopper instead. [3.13.0]")]
	public class AppUser : ISerializable, IDeserializable<AppUser>
	{
		#region Properties

		public long id { get; private set; }
		public string name { get; private set; }
		/// <summary>
		/// Unlike the other properties, uuid and member have public setters and can change after
		/// construction.
		/// </summary>
		public string uuid { get; set; }
		public string appVersion { get; private set; }
		public int trustLevel { get; private set; }
		public Member member { get; set; }

		#endregion

		#region Constructors

		public AppUser() { }

		public AppUser(long id, string name, string uuid, string appVersion, int trustLevel, Member member)
		{
			this.id = id;
			this.name = name;
			this.uuid = uuid;
			this.appVersion = appVersion;
			this.trustLevel = trustLevel;
			this.member = member;
		}

		#endregion

		#region Serialization methods

		/// <summary>
		/// Writes id, name, uuid, appVersion and trustLevel, then the nested member. A new field
		/// must go at the same position in Deserialize.
		/// </summary>
		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteLong(id);
			serializer.WriteString(name);
			serializer.WriteString(uuid);
			serializer.WriteString(appVersion);
			serializer.WriteInt(trustLevel);
			serializer.WriteSerializable(member, flags);
		}

		public void Deserialize(IDeserializer deserializer)
		{
			this.id = deserializer.ReadLong();
			this.name = deserializer.ReadString();
			this.uuid = deserializer.ReadString();
			this.appVersion = deserializer.ReadString();
			this.trustLevel = deserializer.ReadInt();
			this.member = deserializer.ReadDeserializable<Member>();
		}

		#endregion

		#region Overrides of Object

		public override string ToString()
		{
			// The member is left out of this text.
			return string.Format("{0} - id: {1}, name: {2}, uuid: {3}, appVersion: {4}, trustLevel: {5}", GetType().Name, id, name, uuid, appVersion, trustLevel);
		}

		#endregion
	}
}
