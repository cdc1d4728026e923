using System.Globalization;

namespace Shared
{
    public static class TextUtils
    {
        /// <summary>
        /// Cross Platform Shared upper function for string
        /// </summary>
        /// <param name="text">the text the needs to becom smart upper</param>
        /// <returns>system specific upper text</returns>
        public static string toSmartUpper(this string text)
        {
            // Upper-cases with the app's culture rather than the device default, so the result
            // matches the app language.
            CultureInfo culture = CultureUtils.GetCultureInfo(CultureUtils.GetCulture());
            return text.ToUpper(culture);
        }
    }
}
