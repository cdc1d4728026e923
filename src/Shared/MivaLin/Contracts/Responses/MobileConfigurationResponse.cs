/*
 * Mobile app configuration returned by the service. It lists the supported languages, currencies
 * and cart types, and sets limits such as the maximum cart count. It also holds timeouts, feature
 * flags and the pub/sub connection data.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Model.App;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Responses
{
    public class MobileConfigurationResponse : BaseResponse
    {
        public List<LanguageContract> supportedLanguages { get; set; }

        public List<CurrencyContract> supportedCurrencies { get; set; }

        public int maxCartNum { get; set; }

        /// <summary>
        /// These are CartTypeContract values, which CartTypeConverter maps to model cart types; any
        /// value other than BASKET becomes Trolley.
        /// </summary>
        public List<CartTypeContract> supportedCartTypes { get; set; }

        public UnitOfMeasure weightUOM { get; set; }

        public long validationTimeout { get; set; }

        public bool shouldLogRequestResponse { get; set; }

        public bool autoPostAfterInterventions { get; set; }

        public bool showCustomerTrustLevel { get; set; }

        public bool showRatePopup { get; set; }

        public bool shouldUpdateHhdVersion { get; set; }

        public bool allowSplitBill { get; set; }

        public int weightWarningItems { get; set; }

        public bool useOwnPackages { get; set; }

        public PubSubConfigurationDataContract pubSubConnectionData { get; set; }
    }
}
