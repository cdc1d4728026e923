/*
 * A process-wide configuration store, created lazily, whose public fields hold key names. Add and
 * GetConfig use a clearable dictionary, and a lookup that misses falls back to a localized string
 * for the key. AddUndeletable and GetUndeletableConfig use a second dictionary that
 * CleanConfigurations leaves alone, and a lookup that misses returns the key itself. The bool
 * getters parse the looked-up text and yield false when it does not parse.
 */
using System.Collections.Generic;

namespace Shared
{
    public sealed class AppConfiguration
    {
        private static AppConfiguration instance;

        /// <summary>
        /// These fields hold key names, not values, and are passed to GetConfig or getBoolForKey.
        /// They are mutable public fields, so reassigning one changes the lookup key for every
        /// caller.
        /// </summary>
        public string allowMultipleCartsKey = "allow_multiple_carts";

        public string allowSplitBill = "allow_split_bill";

        public string allowPriceOverride = "allow_price_override";

        public string allowDepartmentSale = "allow_department_sale";

        public string maxCartNum = "max_cart_num";

        public string showCustomerTrustLevelInAdminScreens = "show_customer_trust_level_in_admin_screens";

        public string retailerCartTypes = "retailer_cart_types";

        public string shouldPresentRatePopup = "should_present_rate_popup";

        public string useOwnPackages = "use_own_packages";

        public string weightUnitOfMeasure = "weight_uom";

        public string weightWarningItems = "weight_warning_items";

        public string validationTimeOut = "validation_timeout";

        public string requestResponseLog = "request_response_log";

        public string pubSubUrlKey = "pubsub_url";

        public string pubSubPortKey = "pubsub_port";

        public string pubSubUserNameKey = "pubsub_username";

        public string pubSubPasswordKey = "pubsub_password";

        public string macAuthenticationToken = "mac_authentication_token";

        public string macAuthenticationUsername = "mac_authentication_username";

        public string macAuthenticationPassword = "mac_authentication_password";

        public string macAuthenticationUrl = "mac_authentication_url";

        public string metroCzImageUrlKey = "metro_cz_image_url";

        public string imageServiceAuthentication = "image_service_authorization";

        public string imageServiceUrl = "image_service_url";

        public string shouldUpdateHhdAppVersion = "should_update_hhd_app_version";

        public string needsCradleInfo = "needsCradleInfo";

        public string shouldDeleteAdminPrefs = "shouldDeleteAdminPrefs";

        private AppConfiguration()
        {
        }

        /// <summary>
        /// Created on first access. Later calls return the same instance.
        /// </summary>
        public static AppConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AppConfiguration();
                }

                return instance;
            }
        }

        private Dictionary<string, string> configurations { get; set; }

        /// <summary>
        /// Ignores a null config, name or value. An existing entry with the same name is removed
        /// first, so the last Add wins.
        /// </summary>
        public void Add(AppConfig config)
        {
            if (config == null || config.name == null || config.value == null)
            {
                return;
            }

            if (configurations == null)
            {
                configurations = new Dictionary<string, string>();
            }

            if (configurations.ContainsKey(config.name))
            {
                configurations.Remove(config.name);
            }

            configurations.Add(config.name, config.value);
        }

        /// <summary>
        /// A key with no stored entry returns LanguageUtils.LocalizedString(key) instead of null.
        /// </summary>
        public string GetConfig(string key)
        {
            if (configurations == null)
            {
                configurations = new Dictionary<string, string>();
            }

            if (configurations.ContainsKey(key))
            {
                return configurations[key];
            }

            return LanguageUtils.LocalizedString(key);
        }

        /// <summary>
        /// bool.TryParse accepts only true or false text, ignoring case. Anything else, including a
        /// localized fallback, yields false.
        /// </summary>
        public bool getBoolForKey(string key)
        {
            bool result;
            bool.TryParse(GetConfig(key), out result);
            return result;
        }

        /// <summary>
        /// Only the deletable dictionary is emptied; undeletable entries remain.
        /// </summary>
        public void CleanConfigurations()
        {
            if (configurations == null)
            {
                configurations = new Dictionary<string, string>();
            }

            configurations.Clear();
        }

        private Dictionary<string, string> undeletableConfigurations { get; set; }

        public void AddUndeletable(string key, string value)
        {
            if (undeletableConfigurations == null)
            {
                undeletableConfigurations = new Dictionary<string, string>();
            }

            // Dictionary.Add throws ArgumentException on a repeated key, unlike Add above, which
            // replaces the entry.
            undeletableConfigurations.Add(key, value);
        }

        /// <summary>
        /// Returns the key itself when no entry exists, where GetConfig falls back to localization.
        /// </summary>
        public string GetUndeletableConfig(string key)
        {
            if (undeletableConfigurations == null)
            {
                undeletableConfigurations = new Dictionary<string, string>();
                return key;
            }

            if (undeletableConfigurations.ContainsKey(key))
            {
                return undeletableConfigurations[key];
            }

            return key;
        }

        public bool gettUndeletableBoolForKey(string key)
        {
            bool result;
            bool.TryParse(GetUndeletableConfig(key), out result);
            return result;
        }
    }
}
