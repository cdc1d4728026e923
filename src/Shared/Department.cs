/*
 * Store department that can be sorted by its sequence number and written to or read from the
 * serializer in a fixed field order.
 */
using System;

namespace Shared
{
    public class Department : IComparable, ISerializable, IDeserializable<Department>
    {
        public long id { get; set; }
        public string name { get; set; }
        public bool saleable { get; set; }
        public long departmentSequence { get; set; }

        public Department() { }

        public Department(long id, string name, bool saleable, long departmentSequence)
        {
            this.id = id;
            this.name = name;
            this.saleable = saleable;
            this.departmentSequence = departmentSequence;
        }

        /// <summary>
        /// Pads ids up to 9 with a leading zero so single digits line up: id 7 named "Bakery" gives
        /// "07 - Bakery", and id 12 gives "12 - Bakery".
        /// </summary>
        public override string ToString()
        {
            if (this.id <= 9)
            {
                return "0" + $"{this.id}" + " - " + $"{this.name}";
            }
            else
            {
                return $"{this.id}" + " - " + $"{this.name}";
            }
        }

        /// <summary>
        /// Orders by departmentSequence only, ignoring id and name. Any non-Department argument,
        /// including null, returns 1, so this instance sorts after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is Department another)) return 1;

            // Equal sequences compare as 0; their relative order is not stable.
            return this.departmentSequence.CompareTo(another.departmentSequence);
        }

        /// <summary>
        /// Writes id, name, saleable and sequence; Deserialize must read them back in this exact
        /// order.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(this.id);
            serializer.WriteString(this.name);
            serializer.WriteBoolean(this.saleable);
            serializer.WriteLong(this.departmentSequence);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.id = deserializer.ReadLong();
            this.name = deserializer.ReadString();
            this.saleable = deserializer.ReadBoolean();
            this.departmentSequence = deserializer.ReadLong();
        }
    }
}
