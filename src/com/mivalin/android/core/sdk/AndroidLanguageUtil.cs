/*
 * Implements the shared language utility on Android. The chosen language code is kept in private
 * shared preferences, and SetLanguage both saves it and pushes it into the JVM default locale and
 * the system configuration. The constructor opens the preferences first and then reapplies the
 * stored code, because SetLanguage writes through prefs. Localized strings are found by reflecting
 * over the generated string resource fields, resolved against the top activity when one is
 * available.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using com.mivalin.android.core.sdk.tools;
using Java.Lang;
using Java.Util;
using Shared;
using System;
using System.Text;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Android-side language settings, stored under the "Language" key in the "Mivalin" shared
    /// preferences.
    /// </summary>
    public class AndroidLanguageUtil : LanguageUtilBase
    {

        /// <summary>
        /// Opened in the constructor; every read and write of the language code goes through it.
        /// </summary>
        private ISharedPreferences prefs;

        public AndroidLanguageUtil() : base()
        {
            prefs = Android.App.Application.Context.GetSharedPreferences("Mivalin", FileCreationMode.Private);
            // Reads the stored code, or the first supported code on a first run, and applies it,
            // which also writes it back.
            SetLanguage(GetCurrentLanguageCode());
        }

        public override string LocalizedString(string key)
        {
            var currentContext = getCurrentContext();
            try
            {
                // Looks up the generated resource field whose name equals key and reads its
                // integer id; a missing field or any lookup failure lands in the catch.
                return currentContext.Resources.GetString((int)typeof(Resource.String).GetField(key).GetValue(null), key);
            }
            catch
            {
                // Any failure shows the raw key instead of throwing, so unknown keys appear as-is
                // in the UI.
                return key;
            }
        }

        public override void SetLanguage(string language)
        {
            var config = Resources.System.Configuration;
            var locale = new Java.Util.Locale(language);
            Java.Util.Locale.Default = locale;
            config.Locale = locale;
            // Layout direction follows the locale, so a right-to-left language flips the layout.
            config.SetLayoutDirection(locale);
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.PutString("Language", language);
            // Commit writes synchronously, so the next GetCurrentLanguageCode call sees the new
            // value.
            editor.Commit();
        }

        public override string GetCurrentLanguageCode(string defaultLanguage = null)
        {
            if(defaultLanguage == null)
            {
                // With no default given, the first entry of the supported list is the fallback.
                defaultLanguage = GetSupportedLanguageCodes()[0].code;
            }
            return prefs.GetString("Language", defaultLanguage);
        }

        public override string GetCurrencyLocalizedName(string culture)
        {
            Locale readCurrencyLocale = getCurrencyLocale(culture);
            Locale matchCurrentLocale = new Locale(LanguageUtils.GetLanguage().code);

            // The currency comes from the culture's country, but its name is rendered in the app's
            // current language; e.g. culture "de-CH" with app language "en" names the Swiss
            // currency in English.
            return Java.Util.Currency.GetInstance(readCurrencyLocale).GetDisplayName(matchCurrentLocale);
        }

        private Android.Content.Context getCurrentContext()
        {
            Android.Content.Context currentContext = null;
            try
            {
                // Failures resolving or querying the top-activity service are swallowed and fall
                // through to the application context.
                currentContext = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            }
            catch { }
            if (currentContext == null)
            {
                currentContext = Android.App.Application.Context;
            }
            return currentContext;
        }

        private Locale getCurrencyLocale(string culture)
        {
            // Uses the first and last dash-separated parts, so "sr-Latn-RS" gives language "sr"
            // and country "RS". A culture with no dash falls back to Locale.Us.
            var cultureSplit = culture.Split("-");
            if (cultureSplit.Length >= 2)
            {
                var readCurrencyCulture = cultureSplit[0];
                var readCurrencyCultureCountry = cultureSplit[cultureSplit.Length - 1];
                return new Locale(readCurrencyCulture, readCurrencyCultureCountry);
            }
            return Locale.Us;
        }

    }
}
