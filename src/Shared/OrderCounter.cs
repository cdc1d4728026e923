/*
 * Holds one count, inProcess, which is written to the stream and read back from it as a single
 * int.
 */
using Shared;
using Android.OS;

namespace Shared {
public class OrderCounter : ISerializable, IDeserializable<OrderCounter> {
	public int inProcess {get; set;}
	public OrderCounter() {
	}

	public OrderCounter(int inProcess) {
		this.inProcess = inProcess;
	}

	public void Serialize(ISerializer serializer, int flags) {
		serializer.WriteInt(inProcess);
	}

	public void Deserialize(IDeserializer deserializer) {
		inProcess = deserializer.ReadInt();
	}

}
}
