/*
 * Turns a flat list of name/value configuration contracts into a SmartAppConfiguration built from
 * general, user-flow, admin, publish/subscribe and data-extender parts. Convert first clears and
 * refills one shared dictionary, then calls each section builder, and every builder reads its keys
 * from that dictionary through hasConfig, getConfig and the typed getters. The dictionary must
 * therefore be filled before any builder runs. A missing, empty or unparsable value falls back to
 * a default for that field instead of failing. Subclasses can reuse the protected key names and
 * helpers, and can override ConvertDataExtender to attach extra data.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{

    [Obsolete("[3.16.0] AppConfigurationConverter is deprecated, please use MobileConfigurationConverter instead")]
    public class AppConfigurationConverter : IAppConfigurationConverter
    {
        /// <summary>
        /// Holds only the entries from the most recent Convert call, because Convert clears it
        /// before refilling it.
        /// </summary>
        private Dictionary<string, string> configurations;

        /// <summary>
        /// Each key must match the name sent in the contracts exactly, since the Dictionary uses
        /// the default case-sensitive string comparison.
        /// </summary>
        private readonly string supportedLanguagesKey = "app_supported_languages";
        private readonly string supportedCurrenciesKey = "app_supported_currencies";
        private readonly string weightUnitOfMeasureKey = "weight_uom";
        private readonly string retailerCartTypesKey = "retailer_cart_types";
        private readonly string requestResponseLogKey = "request_response_log";
        private readonly string allowMultipleCartsKey = "allow_multiple_carts";
        private readonly string allowSplitBillKey = "allow_split_bill";
        private readonly string maxCartNumKey = "max_cart_num";
        private readonly string shouldPresentRatePopupKey = "should_present_rate_popup";
        private readonly string useOwnPackagesKey = "use_own_packages";
        private readonly string weightWarningItemsKey = "weight_warning_items";
        private readonly string validationTimeoutSecKey = "validation_timeout";
        private readonly string autoPostAfterAllInterventionsApprovedKey = "auto_post_after_all_interventions_approved";
        private readonly string allowDepartmentSaleKey = "allow_department_sale";
        private readonly string showCustomerTrustLevelInAdminScreensKey = "show_customer_trust_level_in_admin_screens";
        private readonly string pubSubUrlKey = "pubsub_url";
        private readonly string pubSubPortKey = "pubsub_port";
        private readonly string pubSubUserNameKey = "pubsub_username";
        private readonly string pubSubPasswordKey = "pubsub_password";
        /// <summary>
        /// These keys are protected so subclasses can read further settings through the protected
        /// helpers below.
        /// </summary>
        protected readonly string macAuthenticationTokenKey = "mac_authentication_token";
        protected readonly string macAuthenticationUsernameKey = "mac_authentication_username";
        protected readonly string macAuthenticationPasswordKey = "mac_authentication_password";
        protected readonly string macAuthenticationUrlKey = "mac_authentication_url";
        protected readonly string metroCzImageUrlKey = "metro_cz_image_url";
        protected readonly string imageServiceAuthenticationKey = "image_service_authorization";
        protected readonly string imageServiceUrlKey = "image_service_url";
        protected readonly string shouldUpdateHhdAppVersionKey = "should_update_hhd_app_version";

        public AppConfigurationConverter()
        {
            configurations = new Dictionary<string, string>();
        }

        /// <summary>
        /// Clearing first keeps a key that is absent from this list from carrying over its value
        /// from an earlier call. The five builders then run in argument order, and all of them read
        /// the same filled dictionary.
        /// </summary>
        public SmartAppConfiguration Convert(List<AppConfigContract> appConfigContracts)
        {
            configurations.Clear();
            fillConfigurationDict(appConfigContracts);
            return new SmartAppConfiguration(
                    ConvertGeneralConfiguration(),
                    ConvertUserFlowConfiguration(),
                    ConvertAdminConfiguration(),
                    ConvertPubSubConfiguration(),
                    ConvertDataExtender());
        }

        /// <summary>
        /// Builds the language, currency, weight unit, cart type and flag settings. Every missing,
        /// empty or unparsable value takes its own default.
        /// </summary>
        private GeneralConfiguration ConvertGeneralConfiguration()
        {
            // Languages default to an empty array, while currencies below default to null when
            // their key is missing.
            Language[] supportedLanguages = new Language[] { };
            if (hasConfig(supportedLanguagesKey))
            {
                // Spaces are removed before splitting, so "en-US, de-DE" gives two ids, "en-US"
                // and "de-DE". Each id becomes a Language whose names come from
                // CultureUtils.GetCultureInfo. A trailing comma produces an empty id, which is
                // still passed to that call.
                string[] languageIds = getConfig(supportedLanguagesKey).Replace(" ", "").Split(',');
                if (languageIds != null)
                {
                    supportedLanguages = new Language[languageIds.Length];
                    for (int i = 0; i < languageIds.Length; i++)
                    {
                        string languageId = languageIds[i];
                        var cultureInfo = CultureUtils.GetCultureInfo(languageId);
                        Language language = new Language(languageId, cultureInfo.EnglishName, cultureInfo.DisplayName);
                        supportedLanguages[i] = language;
                    }
                }
            }

            Currency[] supportedCurrencies = null;
            if (hasConfig(supportedCurrenciesKey))
            {
                string[] currencyIds = getConfig(supportedCurrenciesKey).Replace(" ", "").Split(',');
                supportedCurrencies = new Currency[currencyIds.Length];
                for (int i = 0; i < currencyIds.Length; i++)
                {
                    // Only the id comes from configuration, and the other two Currency arguments
                    // are empty strings.
                    Currency currency = new Currency(currencyIds[i], "", "");
                    supportedCurrencies[i] = currency;
                }
            }

            var weightUnitOfMeasure = UnitOfMeasure.Kg;
            if (hasConfig(weightUnitOfMeasureKey))
            {
                // Case is ignored; an unknown value keeps the Kg default.
                UnitOfMeasure parsedUnit;
                if (Enum.TryParse(getConfig(weightUnitOfMeasureKey), true, out parsedUnit))
                {
                    weightUnitOfMeasure = parsedUnit;
                }
            }

            // When the key is missing or empty, the result is a single Trolley.
            var cartTypes = new CartType[] { CartType.Trolley };
            if (hasConfig(retailerCartTypesKey))
            {
                // Spaces are not removed here, unlike the languages, so "Trolley, Basket" passes "
                // Basket" with a leading space to Enum.TryParse.
                string[] stringCartTypes = getConfig(retailerCartTypesKey).Split(',');
                // The output keeps one slot for each comma-separated entry, and any entry that
                // fails to parse becomes Trolley in its slot. For example, "Foo" gives a
                // one-element array holding Trolley, so the output length always equals the entry
                // count.
                cartTypes = new CartType[stringCartTypes.Length];
                for (int i = 0; i < stringCartTypes.Length; i++)
                {
                    string stringCartType = stringCartTypes[i];
                    CartType parsedCartType;
                    if (Enum.TryParse(stringCartType, true, out parsedCartType))
                    {
                        cartTypes[i] = parsedCartType;
                    }
                    else
                    {
                        cartTypes[i] = CartType.Trolley;
                    }
                }
            }

            // getBoolForKey yields false for any text that bool.TryParse rejects, such as "yes" or
            // "1". Both "true" and "True" parse to true.
            var isRequestResponseLogActivated = false;
            if (hasConfig(requestResponseLogKey))
            {
                isRequestResponseLogActivated = getBoolForKey(requestResponseLogKey);
            }

            var shouldUpdateHhdAppVersion = false;
            if (hasConfig(shouldUpdateHhdAppVersionKey))
            {
                shouldUpdateHhdAppVersion = getBoolForKey(shouldUpdateHhdAppVersionKey);
            }

            return new GeneralConfiguration(supportedLanguages, supportedCurrencies, weightUnitOfMeasure, cartTypes, isRequestResponseLogActivated, shouldUpdateHhdAppVersion);
        }

        /// <summary>
        /// Booleans default to false and counts to 0 when their key is missing, empty or
        /// unparsable. The validation timeout defaults to 15 seconds.
        /// </summary>
        private UserFlowConfiguration ConvertUserFlowConfiguration()
        {
            var isMultiCartEnabled = hasConfig(allowMultipleCartsKey) ? getBoolForKey(allowMultipleCartsKey) : false;
            var maxCartNum = hasConfig(maxCartNumKey) ? getIntForKey(maxCartNumKey) : 0;
            var weightedItemsThreshold = hasConfig(weightWarningItemsKey) ? getIntForKey(weightWarningItemsKey) : 0;
            var useOwnPackages = hasConfig(useOwnPackagesKey) ? getBoolForKey(useOwnPackagesKey) : false;
            var splitBill = hasConfig(allowSplitBillKey) ? getBoolForKey(allowSplitBillKey) : false;
            var expirationInterval = 15; // Default expiration interval is 15 secs
            if (hasConfig(validationTimeoutSecKey))
            {
                // validationTimeoutSecKey is in ms (one long value)
                long expirationIntervalInMs = getLongForKey(validationTimeoutSecKey);
                // A value of zero or less keeps the 15-second default. This includes unparsable
                // text, which getLongForKey turns into 0. Integer division truncates, so 2500 ms
                // becomes 2 s and 999 ms becomes 0.
                if (expirationIntervalInMs > 0)
                {
                    // ExpirationInterval should be in secs (one int value)
                    expirationInterval = (int)(expirationIntervalInMs / 1000);
                }
            }
            var shouldPresentRatePopup = hasConfig(shouldPresentRatePopupKey) ? getBoolForKey(shouldPresentRatePopupKey) : false;
            var autoPostAfterAllInterventionsApproved = hasConfig(autoPostAfterAllInterventionsApprovedKey) ? getBoolForKey(autoPostAfterAllInterventionsApprovedKey) : false;

            return new UserFlowConfiguration(isMultiCartEnabled,
                                                maxCartNum,
                                                weightedItemsThreshold,
                                                useOwnPackages,
                                                splitBill,
                                                expirationInterval,
                                                shouldPresentRatePopup,
                                                autoPostAfterAllInterventionsApproved);
        }

        /// <summary>
        /// Both admin flags default to false unless their key holds text that parses as true.
        /// </summary>
        private AdminConfiguration ConvertAdminConfiguration()
        {
            var isDepartmentSaleActivated = hasConfig(allowDepartmentSaleKey) ? getBoolForKey(allowDepartmentSaleKey) : false;
            var showCustomerTrustLevel = hasConfig(showCustomerTrustLevelInAdminScreensKey) ? getBoolForKey(showCustomerTrustLevelInAdminScreensKey) : false;
            return new AdminConfiguration(isDepartmentSaleActivated, showCustomerTrustLevel);
        }

        /// <summary>
        /// The string settings default to null and the port defaults to 0. A port that is not a
        /// valid Int32 also becomes 0.
        /// </summary>
        private PubSubConfiguration ConvertPubSubConfiguration()
        {
            var url = hasConfig(pubSubUrlKey) ? getConfig(pubSubUrlKey) : null;
            var port = hasConfig(pubSubPortKey) ? getIntForKey(pubSubPortKey) : 0;
            var userName = hasConfig(pubSubUserNameKey) ? getConfig(pubSubUserNameKey) : null;
            var password = hasConfig(pubSubPasswordKey) ? getConfig(pubSubPasswordKey) : null;
            return new PubSubConfiguration(url, port, userName, password);
        }

        /// <summary>
        /// Hook for subclasses, where the base version returns an empty
        /// AppConfigurationDataExtender. Convert calls it last, after the dictionary is filled, so
        /// an override can read any key through hasConfig and getConfig.
        /// </summary>
        protected virtual AppConfigurationDataExtender ConvertDataExtender()
        {
            return new AppConfigurationDataExtender();
        }

        private void fillConfigurationDict(List<AppConfigContract> appConfigContracts)
        {
            // Each contract is added in list order, so for a repeated name the entry that comes
            // later in the list wins.
            foreach (AppConfigContract config in appConfigContracts)
            {
                addConfig(config);
            }
        }

        private void addConfig(AppConfigContract config)
        {
            // Entries that are null or have a null name or value are ignored. For a duplicate
            // name, the earlier value is removed first, because Dictionary.Add would otherwise
            // throw on a repeated key.
            if ((config != null) && (config.name != null) && (config.value != null))
            {
                if (configurations.ContainsKey(config.name))
                {
                    configurations.Remove(config.name);
                }
                configurations.Add(config.name, config.value);
            }
        }

        protected bool hasConfig(string name)
        {
            // A key that is present with an empty value counts as absent, so it falls back to the
            // section default just like a missing key.
            return configurations.ContainsKey(name) && !string.IsNullOrEmpty(configurations[name]);
        }

        /// <summary>
        /// Returns null for a missing key. Unlike hasConfig, it returns a stored empty value as it
        /// is.
        /// </summary>
        protected string getConfig(string key)
        {
            if (configurations.ContainsKey(key))
            {
                return configurations[key];
            }
            return null;
        }

        protected bool getBoolForKey(string key)
        {
            Boolean outputBool;
            // TryParse sets outputBool to false when parsing fails or the input is null, so the
            // result is false in those cases.
            Boolean.TryParse(getConfig(key), out outputBool);
            return outputBool;
        }

        protected int getIntForKey(string key)
        {
            int outputInt;
            // Yields 0 when parsing fails, including for a null value or a number outside the
            // Int32 range.
            Int32.TryParse(getConfig(key), out outputInt);
            return outputInt;
        }

        protected long getLongForKey(string key)
        {
            Int64 output;
            // Yields 0 when parsing fails, including for a null value or a number outside the
            // Int64 range.
            Int64.TryParse(getConfig(key), out output);
            return output;
        }
        
    }
}
