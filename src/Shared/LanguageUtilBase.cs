using System;
using MivaLin.ServiceAgent;

namespace Shared
{ 
    public abstract class LanguageUtilBase : ILanguageUtil
    {
        /// <summary>
        /// Gets the localized string for the current language.
        /// </summary>
        /// <returns>The localized string.</returns>
        /// <param name="key">Key.</param>
        public abstract string LocalizedString(string key);

        /// <summary>
        /// Sets the app language and updates the language throughout the stack.
        /// </summary>
        /// <param name="language">Language.</param>
        public abstract void SetLanguage(string language);

        /// <summary>
        /// Returns the current language code, eg "en", with an optional default parameter.
        /// </summary>
        /// <returns>The current language code.</returns>
        /// <param name="defaultLanguage">Default language.</param>
        public abstract string GetCurrentLanguageCode(string defaultLanguage = null);

        public abstract string GetCurrencyLocalizedName(string culture);

        protected IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
        public void SetDefaultLanguage()
        {
            // The first supported language is the default; this throws if the list is empty.
            Language language = this.GetSupportedLanguageCodes()[0];
            this.SetLanguage(language.code);
        }

        /// <summary>
        /// Gets the supported language codes for the merchant area. Can be used to populate a translation selection UI.
        /// </summary>
        /// <returns>The supported language codes.</returns>
        public Language[] GetSupportedLanguageCodes()
        {
            // Falls back to the configuration flag's short language list when the app
            // configuration has none.
            Language[] supportedLanguages = applicationLifecycleManager.GetAppConfiguration()?.generalConfiguration?.supportedLanguages;
            if (supportedLanguages == null || supportedLanguages.Length == 0)
            {
                supportedLanguages = SmartResolver.GetInstance<IConfigurationFlag>().LanguagesShort();
            }
            return supportedLanguages;
        }

        /// <summary>
        /// Gets the supported language names for the merchant area. Can be used to populate a translation selection UI.
        /// </summary>
        /// <returns>The supported language names.</returns>
        public String[] GetSupportedLanguageNames()
        {
            Language[] languages = this.GetSupportedLanguageCodes();
            String[] languageNames = new String[languages.Length];
            // Names are returned in the same order as the codes.
            for (int i = 0; i < languages.Length; i++)
            {
                languageNames[i] = languages[i].localName;
            }
            return languageNames;
        }

        /// <summary>
        /// Determines if this merchant area supports more than one language.
        /// </summary>
        public Boolean HasManyLanguages()
        {
            return this.GetSupportedLanguageCodes().Length > 1;
        }


        public Language GetCurrentLanguage()
        {
            string languageCode = GetCurrentLanguageCode();
            Language[] supportedLanguages = GetSupportedLanguageCodes();
            foreach (var current in supportedLanguages)
            {
                if (languageCode == current?.code)
                {
                    return current;
                }
            }
            // An unsupported code is wrapped in a Language with empty name and localName rather
            // than returning null.
            return new Language(languageCode,  "",  "");
        }

    }
}
