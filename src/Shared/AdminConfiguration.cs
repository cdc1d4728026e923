/*
 * Holds two admin-side switches: sale by department, and showing a customer's trust level in admin
 * screens. Both move through the shared serializer as two booleans in a fixed order.
 */
namespace Shared
{
    public class AdminConfiguration : ISerializable, IDeserializable<AdminConfiguration>
    {
        public bool allowDepartmentSale { get; private set; }
        public bool showCustomerTrustLevelInAdminScreens { get; private set; }

        public AdminConfiguration()
        {
        }

        public AdminConfiguration(bool allowDepartmentSale, bool showCustomerTrustLevelInAdminScreens)
        {
            this.allowDepartmentSale = allowDepartmentSale;
            this.showCustomerTrustLevelInAdminScreens = showCustomerTrustLevelInAdminScreens;
        }

        /// <summary>
        /// Writes the two flags in declaration order, and Deserialize reads them back in that same
        /// order, so any new field has to go at the same position in both methods.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteBoolean(allowDepartmentSale);
            serializer.WriteBoolean(showCustomerTrustLevelInAdminScreens);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            this.allowDepartmentSale = deserializer.ReadBoolean();
            this.showCustomerTrustLevelInAdminScreens = deserializer.ReadBoolean();
        }

        public override string ToString()
        {
            return $"{this.GetType().Name} - allowDepartmentSale: {allowDepartmentSale}, " +
                $"showCustomerTrustLevelInAdminScreens: {showCustomerTrustLevelInAdminScreens}";
        }
    }
}
