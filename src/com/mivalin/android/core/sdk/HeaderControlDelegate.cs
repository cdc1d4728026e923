/*
 * Delegate for a screen header: it receives menu, back and title presses and binds the title
 * either as a plain TextView or as a SmartCurrencyTextView. The menu callback's optional
 * ViewStates defaults to null.
 */
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
    public interface HeaderControlDelegate
    {
        void OnHeaderMenuPressed(ViewStates? state = null);

        void OnHeaderBackPressed();

        void OnHeaderTitlePressed();

        void BindViews(TextView titleLabel);
        void BindViews(SmartCurrencyTextView currencyTitle);
    }
}
