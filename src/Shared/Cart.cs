/*
 * Describes a cart identified by id and store, with a barcode, a weight and an optional type, and
 * streams itself in a fixed order. A nullable id or type is written as -1 and comes back as null
 * because the -1 is not assigned.
 */
using Shared.MivaLin.Model;
using Newtonsoft.Json;

namespace Shared
{
	public class Cart : ISerializable, IDeserializable<Cart>
	{
		public long? id 				{ get; set; }
		public string barcode 			{ get; set; }
		public double weight 			{ get; set; }
		public Store store				{ get; set; }
		public CartType? type			{ get; set; }

		public Cart() {}

		public Cart(long? id, string barcode, double weight, Store store, CartType? type)
		{
			this.id = id;
			this.barcode = barcode;
			this.weight = weight;
			this.store = store;
			this.type = type;
		}

        /// <summary>
        /// Two carts are equal when their ids match (both null also counts as a match) and their
        /// stores compare equal with ==. Barcode, weight and type are ignored.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other != null && other is Cart) {
                Cart otherCart = (Cart)other;
                return id == otherCart.id && store == otherCart.store;
            }

            return false;
        }

        /// <summary>
        /// Hashes only id, which stays consistent with Equals because equal carts share an id. A
        /// null id hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

		public void Serialize (ISerializer serializer, int flags)
		{
			serializer.WriteLong (id ?? -1);
			serializer.WriteString (barcode);
			serializer.WriteDouble (weight);
			serializer.WriteSerializable(store, flags);
			// A missing type goes out as -1. For example, a null type writes -1, Deserialize then
			// skips the assignment, and type stays null.
			serializer.WriteInt ((int)(type ?? (CartType)(-1)));
		}

		public void Deserialize (IDeserializer deserializer)
		{
			var serializedId = deserializer.ReadLong ();
			//Can't save null values with deserializer, so -1 is going to do the trick
			if (serializedId >= 0) {
				// Only values of zero or more are taken as ids, so a stored -1 leaves id null on a
				// new Cart.
				id = serializedId;
			}
			barcode = deserializer.ReadString ();
			weight = deserializer.ReadDouble ();
			store = deserializer.ReadDeserializable<Store>();
			var serializedCartType = deserializer.ReadInt ();
			if(serializedCartType >= 0) type = (CartType)serializedCartType;
		}
	}
}
