/*
 * A plain property bag matching BusinessUnitAdvancedConfiguration's fields, which the converter
 * copies.
 */
namespace Shared
{
    public class BusinessUnitAdvancedConfigurationContract
    {
        public bool allowPriceOverride { get; set; }

        public bool allowdepartmentSale { get; set; }

        public double itemMaxAllowedWeight { get; set; }

        public bool allowResendingOrderToPOS { get; set; }

    }
}
