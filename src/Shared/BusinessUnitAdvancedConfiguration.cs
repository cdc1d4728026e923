/*
 * Holds a business unit's advanced feature switches and its maximum item weight, and round-trips
 * them through the app's serializer. Serialize and Deserialize use one fixed field order, a
 * boolean, a boolean, the double, then a boolean. The two must change together, or stored data is
 * read into the wrong fields. The parameterless constructor leaves every value at its default
 * until Deserialize fills it.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class BusinessUnitAdvancedConfiguration : ISerializable, IDeserializable<BusinessUnitAdvancedConfiguration>
    {
        public bool allowPriceOverride { get; set; }

        public bool allowdepartmentSale { get; set; }

        /// <summary>
        /// The weight is stored as a bare double with no unit next to it.
        /// </summary>
        public double itemMaxAllowedWeight { get; set; }

        public bool allowResendingOrderToPOS { get; set; }

        public BusinessUnitAdvancedConfiguration()
        {
        }

        public BusinessUnitAdvancedConfiguration(bool allowPriceOverride,
                                                   bool allowdepartmentSale,
                                                   double itemMaxAllowedWeight,
                                                   bool allowResendingOrderToPOS)
        {
            this.allowPriceOverride = allowPriceOverride;
            this.allowdepartmentSale = allowdepartmentSale;
            this.itemMaxAllowedWeight = itemMaxAllowedWeight;
            this.allowResendingOrderToPOS = allowResendingOrderToPOS;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteBoolean(this.allowPriceOverride);
            serializer.WriteBoolean(this.allowdepartmentSale);
            serializer.WriteDouble(this.itemMaxAllowedWeight);
            serializer.WriteBoolean(this.allowResendingOrderToPOS);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.allowPriceOverride = deserializer.ReadBoolean();
            this.allowdepartmentSale = deserializer.ReadBoolean();
            // The double is read third to match the position it was written in.
            this.itemMaxAllowedWeight = deserializer.ReadDouble();
            this.allowResendingOrderToPOS = deserializer.ReadBoolean();
        }

    }
}
