/*
 * Holds a member's data extenders and customer id. The serializer writes the list first and then
 * the customer id, and reads them back in that same order.
 */
using System.Collections.Generic;

namespace Shared
{
	public class Member : ISerializable, IDeserializable<Member>
	{
		#region Properties

		public List<ShopperDataExtender> dataExtenders { get; private set; }
		public string customerId { get; private set; }

		#endregion

		#region Constructors

		public Member() { }

		public Member(List<ShopperDataExtender> dataExtenders, string customerId)
		{
			this.dataExtenders = dataExtenders;
			this.customerId = customerId;
		}

		#endregion

		#region Serialization methods

		public void Serialize(ISerializer serializer, int flags)
		{
			serializer.WriteSerializableList(dataExtenders, flags);
			serializer.WriteString(customerId);
		}

		public void Deserialize(IDeserializer deserializer)
		{
			dataExtenders = deserializer.ReadDeserializableList<ShopperDataExtender>();
			customerId = deserializer.ReadString();
		}

		#endregion

		#region Overrides of Object

		public override string ToString()
		{
			// Shows -1 as the count when the list is null, which tells it apart from an empty
			// list.
			return $"{GetType().Name} - dataExtendersCount: {dataExtenders?.Count ?? -1}, customerId: {customerId}";
		}

		#endregion
	}
}
