using Newtonsoft.Json;
using MivaLin.ServiceAgent;

namespace Shared
{
    /// <summary>
    /// Configuration that determines what localization this merchant site has been configured with.
    /// </summary>
    public class LocalizationConfiguration : ISerializable, IDeserializable<HandHeldDeviceConfiguration>
    {
        /// <summary>
        /// Supported currency. Current implementation must have all sites datapulled with one currency.
        /// </summary>
        public string supportedCurrency;

        /// <summary>
        /// Weight unit of measure.
        /// </summary>
        public UnitOfMeasure weightUOM { get; set; }

        /// <summary>
        /// Parameterless constructor used when the object is rebuilt by deserialization.
        /// </summary>
        public LocalizationConfiguration()
        {

        }

        public LocalizationConfiguration(UnitOfMeasure weightUOM, string supportedCurrency)
        {
            this.weightUOM = weightUOM;
            this.supportedCurrency = supportedCurrency;
        }

        /// <summary>
        /// The enum is written first and the currency string second; Deserialize reads them in the
        /// same order.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(this.weightUOM);
            serializer.WriteString(this.supportedCurrency);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.weightUOM = deserializer.ReadEnum<UnitOfMeasure>();
            this.supportedCurrency = deserializer.ReadString();
        }
    }
}
