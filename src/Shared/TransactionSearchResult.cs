/*
 * Row of a transaction search, with the validation reason shown as localized text.
 */
namespace Shared
{
    public class TransactionSearchResult
    {
        private string _reason;
        public long id { get; set; }
        public long totalItems { get; set; }
        public double totalPrice { get; set; }
        public double weightGap { get; set; }
        /// <summary>
        /// The setter keeps the raw key. The getter returns the literal "Unknown", not localized,
        /// for null or empty, and otherwise uses the key for a localization lookup.
        /// </summary>
        public string validationReason
        {
            get
            {
                if (string.IsNullOrEmpty(_reason))
                    return "Unknown";
                return getFormattedReason(_reason);
            }
            set
            {
                _reason = value;
            }
        }

        private string getFormattedReason(string reason)
        {
            return LanguageUtils.LocalizedString(reason);
        }

    }
}
