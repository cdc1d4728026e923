/*
 * Localization contract: looks up strings by key, sets the default or a specific language, reports
 * the current language and the supported ones, says whether there are several, and gives localized
 * currency names by culture.
 */
using System;

namespace Shared
{
	public interface ILanguageUtil
    {
		string LocalizedString(string key);
		void SetDefaultLanguage();
        void SetLanguage(string languageCode);
		string GetCurrentLanguageCode(string defaultLanguage = null);
		Language GetCurrentLanguage();
		Language[] GetSupportedLanguageCodes();
        string[] GetSupportedLanguageNames();

        bool HasManyLanguages();
		String GetCurrencyLocalizedName(string culture);
    }
}
