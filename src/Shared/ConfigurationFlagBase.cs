/*
 * Abstract per-deployment configuration: subclasses supply server addresses, languages,
 * currencies, the image bucket and the EULA link, while the base derives a few flags from them and
 * gives overridable defaults for the rest.
 */
using System.Collections.Generic;

namespace Shared
{
    public abstract class ConfigurationFlagBase : IConfigurationFlag
    {
        public abstract string ServerIp();

        public abstract string UAT_IP();

        public abstract string QA_IP();

        public abstract string Dev_Ip();

        public abstract Language[] LanguagesShort();

        public abstract Currency[] CultureInfoList();

        public abstract string ImagesBucket();

        public abstract string CountryCurrencyCode();

        /// <summary>
        /// Builds the EULA page URL for one language inside the given storage bucket's latest
        /// folder, which subclasses can use for the abstract getEulaUrl(language).
        /// </summary>
        protected string getEulaUrl(string bucket, string language)
        {
            return "https://storage.googleapis.com/" + bucket + "/latest/eula_" + language + ".html";
        }

        /// <summary>
        /// Appends the byte as the last part of a fixed local-network host and port, so that part
        /// stays between 0 and 255.
        /// </summary>
        protected string localIp(byte ip){
            return "http://192.168.1." + ip + ":8081";
        }

        public bool supportsMultipleCurrencies()
        {
            // True only when more than one currency is configured; one currency gives false.
            return CultureInfoList().Length > 1;
        }

        public virtual bool HasBags()
        {
            return false;
        }

        public virtual bool shouldResizeDecimals()
        {
            return false;
        }

        public bool shouldShowErrorCode()
        {
            return true;
        }

        public virtual Dictionary<string, string> CurrencySymbolOverrides(){
            return new Dictionary<string, string>{ { "ro-RO", "LEI" } };
        }

        public virtual bool shouldShowCustomerCardBarcode()
        {
            return true;
        }

        public virtual bool showDepartmentRowPrefix()
        {
            return false;
        }

        public abstract string getEulaUrl(string language);
    }
}
