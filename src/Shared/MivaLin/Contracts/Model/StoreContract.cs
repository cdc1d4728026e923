/*
 * Describes a store: its identity, address, ordering state and wifi name. It also holds nested
 * configuration for payment connectivity, payment options, validation, handheld devices, advanced
 * settings and the supported currency. It has an empty constructor and one that sets every
 * property from positional arguments.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model.App;

namespace Shared.MivaLin.Contracts.Model
{
    public class StoreContract
    {
        public long id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string managerName { get; set; }
		public bool isOrderingInactive { get; set; }
        public string wifiName { get; set; }
        public MobilePaymentConnectivityDetailsContract mpConnectivityDetails { get; set; }
        public List<PaymentOptionContract> PaymentOptions { get; set; }
        public BusinessUnitValidationConfigurationContract validationConfiguration { get; set; }
        public HandHeldDeviceConfigurationContract handHeldDeviceConfiguration { get; set; }
        public BusinessUnitAdvancedConfigurationContract advancedConfiguration { get; set; }
        public CurrencyContract appSupportedCurrency { get; set; }

        /// <summary>
        /// Leaves every property at its default: null for references, zero for id and false for
        /// isOrderingInactive.
        /// </summary>
        public StoreContract() { }

        /// <summary>
        /// Each argument is assigned straight to its property, so the lists and nested contracts
        /// passed in are the same objects the caller holds.
        /// </summary>
        public StoreContract(long id, string code, string name, string address, string managerName, bool isOrderingInactive, string wifiName,
            MobilePaymentConnectivityDetailsContract paymentConnectivityDetails, List<PaymentOptionContract> paymentOptions, BusinessUnitValidationConfigurationContract validationConfiguration,
            HandHeldDeviceConfigurationContract handHeldDeviceConfiguration, BusinessUnitAdvancedConfigurationContract advancedConfiguration, CurrencyContract appSupportedCurrency)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.address = address;
            this.managerName = managerName;
            this.isOrderingInactive = isOrderingInactive;
            this.wifiName = wifiName;
            // The paymentConnectivityDetails argument fills mpConnectivityDetails. It is the only
            // property whose name differs from its parameter by more than letter case.
            this.mpConnectivityDetails = paymentConnectivityDetails;
            this.PaymentOptions = paymentOptions;
            this.validationConfiguration = validationConfiguration;
            this.handHeldDeviceConfiguration = handHeldDeviceConfiguration;
            this.advancedConfiguration = advancedConfiguration;
            this.appSupportedCurrency = appSupportedCurrency;
        }
    }
}
