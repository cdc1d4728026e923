// Stands in for java.util.Currency: the currency of a locale's country and its name in another locale's language.
using System;
using System.Globalization;

namespace Java.Util
{
    public sealed class Currency : Java.Lang.Object
    {
        readonly RegionInfo region;
        Currency(RegionInfo region) { this.region = region; }

        public static Currency GetInstance(Locale locale) => new Currency(new RegionInfo(locale.Country));

        public string GetDisplayName(Locale displayLocale)
        {
            try { return new RegionInfo(displayLocale.Language + "-" + region.Name).CurrencyNativeName; }
            catch (ArgumentException) { return region.CurrencyEnglishName; }
        }
    }
}
