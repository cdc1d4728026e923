/*
 * Wraps the handheld automatic-update flag and round-trips it through the app's serializer as one
 * boolean.
 */
using Newtonsoft.Json;

namespace Shared
{
    public class HandHeldDeviceConfiguration : ISerializable, IDeserializable<HandHeldDeviceConfiguration>
    {
        public bool allowAutomaticUpdates { get; set; }


        /// <summary>
        /// The flag stays false until Deserialize or the other constructor sets it.
        /// </summary>
        public HandHeldDeviceConfiguration()
        {

        }

        public HandHeldDeviceConfiguration(bool allowAutomaticUpdates)
        {
            this.allowAutomaticUpdates = allowAutomaticUpdates;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteBoolean(this.allowAutomaticUpdates);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.allowAutomaticUpdates = deserializer.ReadBoolean();
        }

    }
}
