/*
 * Holds an optional id and a shopper string and round-trips them through the serializer.
 */
namespace Shared
{
	public class ShopperDataExtender : ISerializable, IDeserializable<ShopperDataExtender>
	{
		#region Properties

		public long? id { get; set; }
		public string shopper { get; set; }

		#endregion

		#region Constructors

		public ShopperDataExtender() { }

		public ShopperDataExtender(long? id, string shopper)
		{
			this.id = id;
			this.shopper = shopper;
		}

		#endregion

		#region Serialization methods

		public virtual void Deserialize(IDeserializer deserializer)
		{
			var id = deserializer.ReadLong();
			// A null id is written as -1, and any negative value read back leaves id untouched. A
			// fresh object therefore keeps null, but a real negative id would also come back as
			// null.
			if (id >= 0)
				this.id = id;
			this.shopper = deserializer.ReadString();
		}

		public virtual void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteLong(id ?? -1);
			serializer.WriteString(shopper);
		}

		#endregion

		public override string ToString()
		{
			return $"{GetType().Name} - id: {id}, shopper: {shopper}";
		}
	}
}
