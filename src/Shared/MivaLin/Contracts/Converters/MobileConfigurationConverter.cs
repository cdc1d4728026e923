/*
 * Turns a mobile configuration response into a SmartAppConfiguration by splitting it into general,
 * user-flow, admin and pub/sub parts plus a data extender. Convert stores the response in a field
 * first, and each private helper reads from that field, so the helpers only work after Convert has
 * set it. Subclasses can override ConvertDataExtender to add their own data; the default returns
 * an empty extender.
 */
using Shared.MivaLin.Contracts.Converters.App;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Responses;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class MobileConfigurationConverter : IMobileConfigurationConverter
    {
        /// <summary>
        /// Holds the response for the current Convert call, and each call overwrites it; a null
        /// response makes the first helper throw when it reads a member.
        /// </summary>
        private MobileConfigurationResponse mobileConfigurationContract;

        public SmartAppConfiguration Convert(MobileConfigurationResponse mobileConfigurationContract)
        {
            this.mobileConfigurationContract = mobileConfigurationContract;

            var generalConfiguration = ConvertGeneralConfiguration();
            var flowConfiguration = ConvertUserFlowConfiguration();
            var adminConfiguration = ConvertAdminConfiguration();
            var pubsubConfiguration = ConvertPubSubConfiguration();
            AppConfigurationDataExtender dataExtender = ConvertDataExtender();

            return new SmartAppConfiguration(generalConfiguration, flowConfiguration, adminConfiguration, pubsubConfiguration, dataExtender);
        }

        GeneralConfiguration ConvertGeneralConfiguration()
        {
            Language[] languages = null;
            // Languages stay null when the response has none, because LanguageConverter would turn
            // a null list into an empty one.
            if (mobileConfigurationContract.supportedLanguages != null)
            {
                languages = new LanguageConverter().Convert(mobileConfigurationContract.supportedLanguages).ToArray();
            }

            // Currencies, by contrast, come back null for a null list, and a currency with no code
            // gets "en-US".
            Currency[] currencies = new CurrencyConverter().Convert(mobileConfigurationContract.supportedCurrencies);
            UnitOfMeasure uom = mobileConfigurationContract.weightUOM;
            var cartTypes = new CartTypeConverter().Convert(mobileConfigurationContract.supportedCartTypes);
            bool shouldLogRequestResponse = mobileConfigurationContract.shouldLogRequestResponse;
            bool shouldUpdateHhdVersion = mobileConfigurationContract.shouldUpdateHhdVersion;

            return new GeneralConfiguration(languages, currencies, uom, cartTypes, shouldLogRequestResponse, shouldUpdateHhdVersion);
        }

        UserFlowConfiguration ConvertUserFlowConfiguration()
        {
            // Multiple carts are allowed only when maxCartNum is above one: 1 gives false, 3 gives
            // true, and 0 or a negative value also give false.
            bool allowMultiCart = mobileConfigurationContract.maxCartNum > 1;
            int maximumCartCount = mobileConfigurationContract.maxCartNum;
            int weightWarningItemCount = mobileConfigurationContract.weightWarningItems;
            bool useOwnPackages = mobileConfigurationContract.useOwnPackages;
            bool allowSplitBill = mobileConfigurationContract.allowSplitBill;
            // A zero value becomes 15. Any other value is cast to int and divided by 1000 with
            // truncation: 30000 gives 30, 1500 gives 1, and anything from 1 to 999 gives 0.
            int validationTimeout = mobileConfigurationContract.validationTimeout == 0 ? 15 : (int)mobileConfigurationContract.validationTimeout / 1000;
            bool shouldShowRatePopup = mobileConfigurationContract.showRatePopup;
            bool automaticOrderPostAfterIntervention = mobileConfigurationContract.autoPostAfterInterventions;

            return new UserFlowConfiguration(allowMultiCart, 
                                             maximumCartCount,
                                             weightWarningItemCount, 
                                             useOwnPackages, 
                                             allowSplitBill, 
                                             validationTimeout, 
                                             shouldShowRatePopup,
                                             automaticOrderPostAfterIntervention);
        }

        AdminConfiguration ConvertAdminConfiguration()
        {
            // Gateways are never shown; this flag is always false, whatever the response holds.
            bool showGateways = false;
            bool showCustomerTrustLevelInAdmin = mobileConfigurationContract.showCustomerTrustLevel; 
            return new AdminConfiguration(showGateways, showCustomerTrustLevelInAdmin);
        }

        PubSubConfiguration ConvertPubSubConfiguration()
        {
            return new PubSubConfigurationConverter().convert(mobileConfigurationContract.pubSubConnectionData);
        }

        protected virtual AppConfigurationDataExtender ConvertDataExtender()
        {
            return new AppConfigurationDataExtender();
        }
    }
}
