/*
 * Copies a configuration contract into a BusinessUnitAdvancedConfiguration field by field,
 * returning null for a null contract.
 */
namespace Shared
{
    public class BusinessUnitAdvancedConfigurationConverter
    {
        public BusinessUnitAdvancedConfiguration Convert(BusinessUnitAdvancedConfigurationContract buAdvancedFunctionConfigContract)
        {
            if (buAdvancedFunctionConfigContract != null)
            {
                var allowdepartmentSale = buAdvancedFunctionConfigContract.allowdepartmentSale;

                // The arguments are positional in the constructor's order: price override,
                // department sale, maximum weight, resending to POS. Swapping two booleans would
                // still compile.
                var businessUnitAdvancedConfiguration = new BusinessUnitAdvancedConfiguration(buAdvancedFunctionConfigContract.allowPriceOverride,
                                                                                                allowdepartmentSale,
                                                                                               buAdvancedFunctionConfigContract.itemMaxAllowedWeight,
                                                                                               buAdvancedFunctionConfigContract.allowResendingOrderToPOS);
                return businessUnitAdvancedConfiguration;
            }
            // A null contract produces null, so callers must handle a missing configuration.
            return null;
        }
    }
}
