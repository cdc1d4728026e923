/*
 * Holds one order search hit: its id, item count, total price, weight gap, and a validation reason
 * that is localized when read.
 */
using System;

namespace Shared
{
    public class OrderSearchResult
    {
        public long id
        {
            get;
            set;
        }
        public long totalItems
        {
            get;
            set;
        }
        public double totalPrice
        {
            get;
            set;
        }
        public double weightGap
        {
            get;
            set;
        }
        private string _reason;
        /// <summary>
        /// Stores the raw key and localizes it on every get; a null or empty key reads as the
        /// literal "Unknown", which is not passed through localization.
        /// </summary>
        public string validationReason
        {
            get
            {
                if (String.IsNullOrEmpty(_reason))
                {
                    return "Unknown";
                }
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
