/*
 * Builds Store model objects from store contracts. Validation, hand-held device and advanced
 * configuration are converted separately and grouped into a SmartBUConfiguration, while payment
 * connectivity details, payment options and the app currency each go through their own converter.
 * The constructor creates the sub-converters once and every store reuses them; the currency
 * converter is created anew on each call instead.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Converters.App;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using Shared.MivaLin.Model.Store;

namespace Shared.MivaLin.Contracts.Converters
{
    public class StoreConverter
    {
        private BusinessUnitValidationConfigurationConverter validationConfigurationConverter;
        private HandHeldDeviceConfigurationConverter handHeldDeviceConfigurationConverter;
        private BusinessUnitAdvancedConfigurationConverter advancedConfigurationConverter;
        private LocalizationConfigurationConverter localizationConfigurationConverter;
        private PaymentConnectivityDetailsConverter paymentConnectivityDetailsConverter;
        private PaymentOptionsConverter paymentOptionsConverter;

        public StoreConverter()
        {
            validationConfigurationConverter = new BusinessUnitValidationConfigurationConverter();
            handHeldDeviceConfigurationConverter = new HandHeldDeviceConfigurationConverter();
            advancedConfigurationConverter = new BusinessUnitAdvancedConfigurationConverter();
            localizationConfigurationConverter = new LocalizationConfigurationConverter();
            paymentConnectivityDetailsConverter = new PaymentConnectivityDetailsConverter();
            paymentOptionsConverter = new PaymentOptionsConverter();
        }

        public List<Store> Convert(List<StoreContract> storeContracts)
        {
            // A null list gives null; null store contracts are skipped, so the list never holds
            // null stores.
            if (storeContracts == null)
            {
                return null;
            }
            List<Store> stores = new List<Store>();
            foreach (var storeContract in storeContracts)
            {
                Store newStore = Convert(storeContract);
                if (newStore != null)
                {
                    stores.Add(newStore);
                }
            }
            return stores;
        }

        public Store Convert(StoreContract storeContract)
        {
            if (storeContract == null)
            {
                return null;
            }

            // The three configuration parts are converted in argument order; a null validation
            // configuration contract becomes null inside SmartBUConfiguration, and the conversion
            // carries on.
            var smartBUConfiguration = new SmartBUConfiguration(
                                            validationConfigurationConverter.Convert(storeContract.validationConfiguration),
                                            handHeldDeviceConfigurationConverter.Convert(storeContract.handHeldDeviceConfiguration),
                                            advancedConfigurationConverter.Convert(storeContract.advancedConfiguration));

            // A null payment option collection stays null, and null options inside it are dropped.
            var paymentOptions = paymentOptionsConverter.Convert(storeContract.PaymentOptions);

            // A null currency contract gives a null Currency; a currency with no code gets
            // "en-US", which is also written back onto the contract.
            Currency currency = new CurrencyConverter().Convert(storeContract.appSupportedCurrency);

            // Id, code, name, address, manager name, the ordering-inactive flag and the WiFi name
            // are copied unchanged; connectivity details arrive as a list with null entries
            // dropped.
            return new Store(storeContract.id, storeContract.code, storeContract.name, storeContract.address,
                             storeContract.managerName, smartBUConfiguration,
                             paymentConnectivityDetailsConverter.Convert(storeContract.mpConnectivityDetails),
                             paymentOptions,
                             storeContract.isOrderingInactive,
                             storeContract.wifiName, currency);
        }
    }
}
