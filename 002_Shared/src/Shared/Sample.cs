using System;

namespace Shared
{
    /// <summary>
    /// One weight sample of an item, serializable for storage or transfer.
    /// </summary>
    public class Sample : ISerializable, IDeserializable<Sample>
    {
        public long? id { get; set; }
        public double weight { get; set; }

        public long? samplerId { get; set; }
        public string itemId { get; set; }
        /// <summary>
        /// Starts at the Unix epoch; lastUpdateTime is read back as ticks from year 1, not
        /// milliseconds since the epoch.
        /// </summary>
        public DateTime? cUpdateTime { get; private set; } = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public bool outlier { get; set; }
        public long? lastUpdateTime
        {
            get => cUpdateTime?.Ticks;
            set
            {
                // A null value is ignored, so the previous time is kept.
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
            // The time is added to the current value rather than replacing it, so setting it twice
            // sums both.
            cUpdateTime = cUpdateTime?.AddMilliseconds(ms);
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // A null id is written as -1.
            serializer.WriteLong(id ?? -1);
            serializer.WriteDouble(weight);

            serializer.WriteLong(samplerId ?? -1);
            serializer.WriteString(itemId);
            serializer.WriteBoolean(outlier);
            serializer.WriteBoolean(selectedForDeletion);

            serializer.WriteLong(lastUpdateTime ?? -1);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            long checkId = deserializer.ReadLong();
            // -1 reads back as null; an id of 0 is kept.
            if (checkId >= 0) { id = checkId; }

            weight = deserializer.ReadDouble();

            var checkSID = deserializer.ReadLong();
            // Unlike id, a samplerId of 0 also reads back as null.
            if (checkSID > 0) { samplerId = checkSID; };
            itemId = deserializer.ReadString();
            outlier = deserializer.ReadBoolean();
            selectedForDeletion = deserializer.ReadBoolean();
            // The stored time is read only to advance the stream and is discarded, so the
            // deserialized time stays at the epoch.
            deserializer.ReadLong();
        }
    }
}
