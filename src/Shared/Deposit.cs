/*
 * Holds a deposit's barcode, description and price, streamed as two strings followed by a double.
 */
using System;

namespace Shared
{
	public class Deposit : ISerializable, IDeserializable<Deposit>
	{
		public String barcode 			{ get; set;}
		public String description		{ get; set;}
		public double price 		{ get; set;}

		public Deposit () {}

		public Deposit (string barcode, string description, double price)
		{
			this.barcode = barcode;
			this.description = description;
			this.price = price;
		}

		/// <summary>
		/// The write order here must mirror the read order in Deserialize.
		/// </summary>
		public void Serialize (ISerializer serializer, int flags)
		{
			serializer.WriteString (barcode);
			serializer.WriteString (description);
			serializer.WriteDouble (price);
		}

		public void Deserialize (IDeserializer deserializer)
		{
			barcode = deserializer.ReadString ();
			description = deserializer.ReadString ();
			price = deserializer.ReadDouble ();
		}
	}
}
