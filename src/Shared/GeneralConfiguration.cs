/*
 * Holds the general app settings: supported languages and display currencies, the weight unit, the
 * retailer's cart types, and two switches for request/response logging and for updating the Hhd
 * app version. The six values are set by the constructor or Deserialize, or by
 * setSupportedLenguages for the languages alone. They are written and read in one fixed order.
 */
using Shared.MivaLin.Model;
using System.Linq;

namespace Shared
{
    public class GeneralConfiguration : ISerializable, IDeserializable<GeneralConfiguration>
    {
        public Language[] supportedLanguages { get; private set; }
        public Currency[] supportedDisplayCurrencies { get; private set; }
        public UnitOfMeasure weightUnitOfMeasure { get; private set; }
        public MivaLin.Model.CartType[] retailerCartTypes { get; private set; }
        public bool requestResponseLog { get; private set; }
        public bool shouldUpdateHhdAppVersion { get; private set; }

        public GeneralConfiguration()
        {
        }

        public GeneralConfiguration(Language[] supportedLanguages, Currency[] supportedDisplayCurrencies, UnitOfMeasure weightUnitOfMeasure, MivaLin.Model.CartType[] retailerCartTypes,
            bool requestResponseLog, bool shouldUpdateHhdAppVersion)
        {
            this.supportedLanguages = supportedLanguages;
            this.supportedDisplayCurrencies = supportedDisplayCurrencies;
            this.weightUnitOfMeasure = weightUnitOfMeasure;
            this.retailerCartTypes = retailerCartTypes;
            this.requestResponseLog = requestResponseLog;
            this.shouldUpdateHhdAppVersion = shouldUpdateHhdAppVersion;
        }

        /// <summary>
        /// Only the language list can be replaced after construction; every other property has a
        /// private setter reached solely from the constructor and Deserialize.
        /// </summary>
        public void setSupportedLenguages(Language[] supportedLanguages) {
            this.supportedLanguages = supportedLanguages;
        }


        /// <summary>
        /// Arrays are written as serializable element lists, the unit as an enum and the cart types
        /// as an enum array. Deserialize must read the same kinds in the same order, or every later
        /// value shifts.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteSerializableArray(this.supportedLanguages, flags);
            serializer.WriteSerializableArray(this.supportedDisplayCurrencies, flags);
            serializer.WriteEnum(this.weightUnitOfMeasure);
            serializer.WriteEnumArray(this.retailerCartTypes);
            serializer.WriteBoolean(this.requestResponseLog);
            serializer.WriteBoolean(this.shouldUpdateHhdAppVersion);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.supportedLanguages = deserializer.ReadDeserializableArray<Language>();
            this.supportedDisplayCurrencies = deserializer.ReadDeserializableArray<Currency>();
            this.weightUnitOfMeasure = deserializer.ReadEnum<UnitOfMeasure>();
            this.retailerCartTypes = deserializer.ReadEnumArray<MivaLin.Model.CartType>();
            this.requestResponseLog = deserializer.ReadBoolean();
            this.shouldUpdateHhdAppVersion = deserializer.ReadBoolean();
        }

        /// <summary>
        /// Cart types are joined with commas inside brackets, for example [A,B]; the display
        /// currencies are not part of the text.
        /// </summary>
        public override string ToString()
        {
            return $"{this.GetType().Name} - supportedLanguages: {this.supportedLanguages}, weightUnitOfMeasure: {this.weightUnitOfMeasure}, retailerCartTypes: [{string.Join(",", this.retailerCartTypes)}], requestResponseLog: {this.requestResponseLog}, " +
                $"shouldUpdateHhdAppVersion: {this.shouldUpdateHhdAppVersion}";
        }
    }
}
