using Android.Content;
using Android.Util;
using Android.Widget;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Shows an amount of money in the app's currency format.
    /// </summary>
    public class SmartCurrencyTextView : TextView
    {
        double money;
        public SmartCurrencyTextView(Context context) : base(context) { }
        public SmartCurrencyTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public double Money
        {
            get => money;
            set { money = value; Text = ((decimal)value).SmartDecimalToCurrencyString(); }
        }

        /// <summary>The amount as text (e.g. "12.5"), shown in the currency format.</summary>
        public string Currency
        {
            get => money.ToString();
            set => Money = (double)(value ?? "0").SmartDecimalParse();
        }
    }
}
