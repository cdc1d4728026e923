/*
 * Copies the weight unit and app-supported currency from the contract into a
 * LocalizationConfiguration without changing them; a null contract gives null.
 */
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class LocalizationConfigurationConverter
    {
        public LocalizationConfiguration Convert(LocalizationConfigurationContract localizationConfigurationContract)
        {
            if (localizationConfigurationContract != null)
            {
                return new LocalizationConfiguration(
                    localizationConfigurationContract.weightUOM,
                    localizationConfigurationContract.appSupportedCurrency);
            }
            return null;
        }
    }
}
