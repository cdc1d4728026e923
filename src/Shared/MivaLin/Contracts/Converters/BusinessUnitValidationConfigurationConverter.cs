/*
 * Turns a validation configuration contract into the model type and converts its action through an
 * AdminActionConverter created once per instance; a null contract gives null.
 */
using Shared.MivaLin.Model;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BusinessUnitValidationConfigurationConverter
    {
        AdminActionConverter adminActionConverter;

        public BusinessUnitValidationConfigurationConverter()
        {
            adminActionConverter = new AdminActionConverter();
        }

        public BusinessUnitValidationConfiguration Convert(BusinessUnitValidationConfigurationContract buValidationConfigurationContract)
        {
            if (buValidationConfigurationContract != null)
            {
                // An unknown or ClientUnknown action arrives here already turned into EnterOrder
                // by AdminActionConverter.
                return new BusinessUnitValidationConfiguration(
                    adminActionConverter.Convert(buValidationConfigurationContract.action));
            }
            return null;
        }
    }
}
