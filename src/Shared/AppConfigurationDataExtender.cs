/*
 * Empty, overridable extension point in the app configuration: the base type writes and reads
 * nothing, and its text form is just the runtime type name.
 */
namespace Shared
{
    public class AppConfigurationDataExtender : ISerializable, IDeserializable<AppConfigurationDataExtender>
    {
        public AppConfigurationDataExtender() { }

        public virtual void Deserialize(IDeserializer deserializer) { }

        public virtual void Serialize(ISerializer serializer, int flags) { }

        public override string ToString()
        {
            return $"{this.GetType().Name}";
        }
    }
}
