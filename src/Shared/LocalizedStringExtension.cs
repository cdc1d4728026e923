namespace Shared
{
    /// <summary>
    /// "key".LocalizedString() reads the key's text in the app language, as LanguageUtils does.
    /// </summary>
    public static class LocalizedStringExtension
    {
        public static string LocalizedString(this string key)
        {
            return LanguageUtils.LocalizedString(key);
        }
    }
}
