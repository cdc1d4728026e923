/*
 * Top navigation bar contract. It holds three settable totals, VAT included, VAT excluded and
 * discount, and exposes the views that display them. InitilizeViews binds these views from a root
 * view, and removeTotals clears them. Because it extends IDisposable, its owner releases it
 * through Dispose.
 */
using Android.Views;
using Android.Widget;
using System;

namespace com.mivalin.android.core.sdk
{
    public interface ITopNavBarView : IDisposable
    {
        /// <summary>
        /// Each total pairs a SmartCurrencyTextView getter for its amount with a plain TextView
        /// getter.
        /// </summary>
        double TotalVatIncludedPrice { get; set; }
        double TotalVatExcludedPrice { get; set; }
        double TotalDiscount { get; set; }

        void InitilizeViews(View root);
        void removeTotals();
        TextView getUpdatingTotalsTextView();
        SmartCurrencyTextView getTotalVatIncludedTextView();
        TextView getVatIncludedTextView();

        SmartCurrencyTextView getTotalVatExcludedTextView();
        TextView getVatExcludedTextView();

        /// <summary>
        /// The discount total also has a containing ViewGroup, so its whole layout can be shown or
        /// hidden at once.
        /// </summary>
        ViewGroup getDiscountLayout();
        SmartCurrencyTextView getTotalDiscountTextView();
        TextView getDiscountTextView();
        /// <summary>
        /// Visibility states for the separators beside the back and menu controls.
        /// </summary>
        ViewStates GetBackSeparatorViewStates();
        ViewStates GetMenuSeparatorViewStates();
    }
}
