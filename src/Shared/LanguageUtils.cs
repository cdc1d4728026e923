/*
 * Exposes static language helpers. Every method forwards to one ILanguageUtil instance that is
 * resolved on first use: localized string lookup, current and supported languages, and language
 * switching.
 */
using System;

namespace Shared
{
    public class LanguageUtils
    {
        /// <summary>
        /// Assigned only in getLanguageUtil and never reset, so all callers share the first
        /// resolved instance.
        /// </summary>
        private static ILanguageUtil nativeLanguageUtil;

        public static string LocalizedString(string key)
        {
            return getLanguageUtil().LocalizedString(key);
        }

        public static void SetLanguage(String language)
        {
            getLanguageUtil().SetLanguage(language);
        }

        public static Language GetLanguage()
        {
            return getLanguageUtil().GetCurrentLanguage();
        }

        public static void SetLocalLanguage()
        {
            getLanguageUtil().SetDefaultLanguage();
        }

        public static Language[] GetSupportedLanguageCodes()
        {
            return getLanguageUtil().GetSupportedLanguageCodes();
        }

        public static String[] GetSupportedLanguageNames()
        {
            return getLanguageUtil().GetSupportedLanguageNames();
        }

        public static bool HasManyLanguages()
        {
            return getLanguageUtil().HasManyLanguages();
        }

        public static String GetLongLanguage()
        {
            // Reads localName of the current Language, so it depends on GetCurrentLanguage
            // returning a non-null value.
            return getLanguageUtil().GetCurrentLanguage().localName;
        }

        private static ILanguageUtil getLanguageUtil()
        {
            if (nativeLanguageUtil == null)
                nativeLanguageUtil = SmartResolver.GetInstance<ILanguageUtil>();
            return nativeLanguageUtil;
        }
    }
}
