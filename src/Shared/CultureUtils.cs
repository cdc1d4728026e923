using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Shared
{
    /// <summary>
    /// Cultures used for prices: the configured ones, and the current one, which is the currency of
    /// the current order's store or else the first configured culture.
    /// </summary>
    public static class CultureUtils
    {
        public static IEnumerable<Currency> getCultures()
        {
            return SmartResolver.GetInstance<IConfigurationFlag>().CultureInfoList();
        }

        public static string GetCulture()
        {
            var storeCurrency = SmartResolver.GetInstance<ITransactionLifecycleManager>()?.GetSmartOrder()?.store?.supportedCurrency;
            return storeCurrency?.code ?? getCultures().First().code;
        }

        public static CultureInfo GetCultureInfo(string culture)
        {
            return new CultureInfo(culture);
        }

        /// <summary>
        /// The configured symbol for the culture, or null when it keeps its own.
        /// </summary>
        public static string getCurrencySymbolOverride(string culture)
        {
            SmartResolver.GetInstance<IConfigurationFlag>().CurrencySymbolOverrides().TryGetValue(culture, out var symbol);
            return symbol;
        }

        public static string GetCurrencySymbol()
        {
            var culture = GetCulture();
            return getCurrencySymbolOverride(culture) ?? GetCultureInfo(culture).NumberFormat.CurrencySymbol;
        }

        /// <summary>
        /// Currency name in the app language -> symbol, in the order of getCultures.
        /// </summary>
        public static Dictionary<string, string> GetCurrencySymbolsWithLocalizedNames()
        {
            var languageUtil = SmartResolver.GetInstance<ILanguageUtil>();
            var symbols = new Dictionary<string, string>();
            foreach (var currency in getCultures())
            {
                symbols[languageUtil.GetCurrencyLocalizedName(currency.code)] = getCurrencySymbolOverride(currency.code) ?? GetCultureInfo(currency.code).NumberFormat.CurrencySymbol;
            }
            return symbols;
        }
    }
}
