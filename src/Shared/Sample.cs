/*
 * Represents one weight sample for an item, with optional ids, an outlier flag and a deletion
 * mark, and writes and reads these fields in a fixed order for the serializer. The update time is
 * kept as a UTC DateTime and exposed as milliseconds since the Unix epoch through lastUpdateTime.
 */
using System;

namespace Shared
{
    public class Sample : ISerializable, IDeserializable<Sample>
    {
        public long? id { get; set; }
        public double weight { get; set; }

        public long? samplerId { get; set; }
        public string itemId { get; set; }
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Starts at the Unix epoch; lastUpdateTime is read back as milliseconds since the epoch.
        /// </summary>
        public DateTime? cUpdateTime { get; private set; } = Epoch;

        public bool outlier { get; set; }
        /// <summary>
        /// Example: assigning 1500 sets cUpdateTime to 1.5 seconds past the epoch, and reading
        /// returns 1500. Assigning null leaves the current time as it is.
        /// </summary>
        public long? lastUpdateTime
        {
            get => cUpdateTime == null ? (long?)null : (long)(cUpdateTime.Value - Epoch).TotalMilliseconds;
            set
            {
                if (value != null)
                {
                    setUpdateTime((long)value);
                }
            }
        }

        public bool selectedForDeletion { get; set; } = false;

        public Sample() { }
        public Sample(long? id, double weight, long? samplerId, string itemId, bool outlier, long? lastUpdateTime)
        {
            this.id = id;
            this.weight = weight;
            this.samplerId = samplerId;
            this.itemId = itemId;
            this.outlier = outlier;
            this.lastUpdateTime = lastUpdateTime;
        }

        private void setUpdateTime(long ms)
        {
            // The time replaces the current value, counted in milliseconds from the epoch.
            cUpdateTime = Epoch.AddMilliseconds(ms);
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // Null ids are written as -1. Deserialize must read the fields back in exactly this
            // order.
            serializer.WriteLong(id ?? -1);
            serializer.WriteDouble(weight);

            serializer.WriteLong(samplerId ?? -1);
            serializer.WriteString(itemId);
            serializer.WriteBoolean(outlier);
            serializer.WriteBoolean(selectedForDeletion);

            // Stored as ticks, as earlier builds wrote it; the server gets milliseconds.
            serializer.WriteLong(cUpdateTime?.Ticks ?? -1);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            long checkId = deserializer.ReadLong();
            // A stored -1 leaves id at its current value. A samplerId is assigned only when the
            // stored value is above zero.
            if (checkId >= 0) { id = checkId; }

            weight = deserializer.ReadDouble();

            var checkSID = deserializer.ReadLong();
            if (checkSID > 0) { samplerId = checkSID; };
            itemId = deserializer.ReadString();
            outlier = deserializer.ReadBoolean();
            selectedForDeletion = deserializer.ReadBoolean();
            // The stored time is restored from its ticks.
            var ticks = deserializer.ReadLong();
            // Ticks count 100-nanosecond intervals from 0001-01-01. A stored -1 keeps the current
            // time, which on a fresh instance is the epoch.
            if (ticks >= 0) { cUpdateTime = new DateTime(ticks, DateTimeKind.Utc); }
        }
    }
}
