/*
 * Groups a business unit's validation, handheld device and advanced configurations, and serializes
 * them as nested objects in that fixed order. Deserialize reads the same three types in the same
 * order, so the two methods must change together.
 */
using Newtonsoft.Json;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class SmartBUConfiguration : ISerializable, IDeserializable<SmartBUConfiguration>
    {

        public Shared.MivaLin.Model.BusinessUnitValidationConfiguration validationConfiguration { get; set; }

        public HandHeldDeviceConfiguration handHeldConfiguration { get; set; }

        public BusinessUnitAdvancedConfiguration advancedConfiguration { get; set; }

        /// <summary>
        /// All three configurations stay null until Deserialize or the other constructor sets them.
        /// </summary>
        public SmartBUConfiguration()
        {

        }

        public SmartBUConfiguration(Shared.MivaLin.Model.BusinessUnitValidationConfiguration validationConfiguration, HandHeldDeviceConfiguration hhdConfiguration,
                                    BusinessUnitAdvancedConfiguration advancedConfiguration)
        {
            this.validationConfiguration = validationConfiguration;
            this.handHeldConfiguration = hhdConfiguration;
            this.advancedConfiguration = advancedConfiguration;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            // The caller's flags are passed unchanged to each nested write.
            serializer.WriteSerializable(this.validationConfiguration, flags);
            serializer.WriteSerializable(this.handHeldConfiguration, flags);
            serializer.WriteSerializable(this.advancedConfiguration, flags);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            // Each nested object is read as its declared type, in the order it was written.
            this.validationConfiguration = deserializer.ReadDeserializable<Shared.MivaLin.Model.BusinessUnitValidationConfiguration>();
            this.handHeldConfiguration = deserializer.ReadDeserializable<HandHeldDeviceConfiguration>();
            this.advancedConfiguration = deserializer.ReadDeserializable<BusinessUnitAdvancedConfiguration>();
        }

    }
}
