/*
 * Holds a scale's id, last weight, limits and error, and writes them as a long followed by four
 * doubles.
 */
using Shared;
using Android.OS;

namespace Shared {
public class Scale : ISerializable, IDeserializable<Scale> {
	public long id {get; set;}
	public double lastWeight {get; set;}
	public double maxWeight {get; set;}
	public double minWeight {get; set;}
	public double error {get; set;}

	public Scale() {
	}

	public Scale(long id, double lastWeight, double maxWeight, double minWeight, double error) {
		this.id = id;
		this.lastWeight = lastWeight;
		this.maxWeight = maxWeight;
		this.minWeight = minWeight;
		this.error = error;
	}

	/// <summary>
	/// Deserialize reads in this same order; reordering one side without the other mixes up the
	/// values.
	/// </summary>
	public void Serialize(ISerializer serializer, int flags) {
		serializer.WriteLong(id);
		serializer.WriteDouble(lastWeight);
		serializer.WriteDouble(maxWeight);
		serializer.WriteDouble(minWeight);
		serializer.WriteDouble(error);
	}

	public void Deserialize(IDeserializer deserializer) {
		id = deserializer.ReadLong();
		lastWeight = deserializer.ReadDouble();
		maxWeight = deserializer.ReadDouble();
		minWeight = deserializer.ReadDouble();
		error = deserializer.ReadDouble();
	}

}
}
