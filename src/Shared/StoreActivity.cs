/*
 * Pairs a store with its order counter and serializes them as two nested objects, store first.
 */
using Shared;
using Android.OS;

namespace Shared {
public class StoreActivity : ISerializable, IDeserializable<StoreActivity> {
	public Store store {get; set;}
	public OrderCounter orderCounter {get; set;}

	public StoreActivity() {
	}

	public StoreActivity(Store store, OrderCounter orderCounter) {
		this.store = store;
		this.orderCounter = orderCounter;
	}

	public void Serialize(ISerializer serializer, int flags) {
		serializer.WriteSerializable(store, flags);
		serializer.WriteSerializable(orderCounter, flags);
	}

	/// <summary>
	/// Reads back in the same order that Serialize writes.
	/// </summary>
	public void Deserialize(IDeserializer deserializer) {
		store = deserializer.ReadDeserializable<Store>();
		orderCounter = deserializer.ReadDeserializable<OrderCounter>();
	}
}
}
