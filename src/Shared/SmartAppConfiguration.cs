/*
 * Groups the app's configuration into five sections (general, user flow, admin, pub/sub and an
 * extension section) and serializes them as nested objects. The sections are set only through the
 * constructor or Deserialize, and the write order in Serialize is the read order Deserialize
 * depends on.
 */
namespace Shared
{
    public class SmartAppConfiguration : ISerializable, IDeserializable<SmartAppConfiguration>
    {
        public GeneralConfiguration generalConfiguration { get; private set; }
        public UserFlowConfiguration userFlowConfiguration { get; private set; }
        public AdminConfiguration adminConfiguration { get; private set; }
        public PubSubConfiguration pubSubConfiguration { get; private set; }
        public AppConfigurationDataExtender appConfigurationDataExtender { get; private set; }

        public SmartAppConfiguration()
        {
        }

        public SmartAppConfiguration(GeneralConfiguration generalConfiguration, UserFlowConfiguration userFlowConfiguration, AdminConfiguration adminConfiguration, PubSubConfiguration pubSubConfiguration, AppConfigurationDataExtender appConfigurationDataExtender)
        {
            this.generalConfiguration = generalConfiguration;
            this.userFlowConfiguration = userFlowConfiguration;
            this.adminConfiguration = adminConfiguration;
            this.pubSubConfiguration = pubSubConfiguration;
            this.appConfigurationDataExtender = appConfigurationDataExtender;
        }


        /// <summary>
        /// Each section goes through WriteSerializable with the same flags value, so that value
        /// reaches every nested Serialize call.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteSerializable(generalConfiguration, flags);
            serializer.WriteSerializable(userFlowConfiguration, flags);
            serializer.WriteSerializable(adminConfiguration, flags);
            serializer.WriteSerializable(pubSubConfiguration, flags);
            serializer.WriteSerializable(appConfigurationDataExtender, flags);
        }

        /// <summary>
        /// Each section is rebuilt as exactly the type named here, so the extension section comes
        /// back as AppConfigurationDataExtender itself, whose Deserialize reads nothing.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            this.generalConfiguration = deserializer.ReadDeserializable<GeneralConfiguration>();
            this.userFlowConfiguration = deserializer.ReadDeserializable<UserFlowConfiguration>();
            this.adminConfiguration = deserializer.ReadDeserializable<AdminConfiguration>();
            this.pubSubConfiguration = deserializer.ReadDeserializable<PubSubConfiguration>();
            this.appConfigurationDataExtender = deserializer.ReadDeserializable<AppConfigurationDataExtender>();
        }
    }
}
