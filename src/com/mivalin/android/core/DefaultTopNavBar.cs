/*
 * Shows the order totals in whichever top-bar views the current screen's layout has, resolving
 * every view by its id name at runtime through find. InitilizeViews stores the root that all
 * lookups search, and Dispose clears it. While root is null, each lookup returns null, so the
 * total setters only keep their value. A value set before InitilizeViews is not written to the
 * view afterwards. ScanCartTopNavBar adds only a fixed answer for the back button.
 */
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    /// <summary>
    /// The top bar shared by the screens: shows the order totals in the views of the current
    /// screen's bar. Views are looked up by name, so a screen without totals simply has none.
    /// </summary>
    public class DefaultTopNavBar : ITopNavBarView
    {
        /// <summary>
        /// Set by InitilizeViews and cleared by Dispose; every getter below searches under this
        /// view.
        /// </summary>
        private View root;
        private double totalVatIncludedPrice;
        private double totalVatExcludedPrice;
        private double totalDiscount;

        public double TotalVatIncludedPrice
        {
            get { return totalVatIncludedPrice; }
            // The field always keeps the value; the view is written only if the current root has a
            // matching SmartCurrencyTextView.
            set { totalVatIncludedPrice = value; setMoney(getTotalVatIncludedTextView(), value); }
        }

        public double TotalVatExcludedPrice
        {
            get { return totalVatExcludedPrice; }
            set { totalVatExcludedPrice = value; setMoney(getTotalVatExcludedTextView(), value); }
        }

        public double TotalDiscount
        {
            get { return totalDiscount; }
            set
            {
                totalDiscount = value;
                setMoney(getTotalDiscountTextView(), value);
                var discountLayout = getDiscountLayout();
                if (discountLayout != null)
                {
                    // Any nonzero discount shows the layout, negative ones included; exactly 0
                    // hides it with Gone so it takes no space.
                    discountLayout.Visibility = value != 0 ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        public virtual void InitilizeViews(View root)
        {
            this.root = root;
        }

        public virtual void removeTotals()
        {
            // A layout with one totalsLayout container is hidden in a single step; otherwise each
            // piece found is hidden and missing ones are skipped.
            var totals = find<View>("totalsLayout");
            if (totals != null)
            {
                totals.Visibility = ViewStates.Gone;
                return;
            }
            foreach (var view in new View[] { getUpdatingTotalsTextView(), getTotalVatIncludedTextView(), getVatIncludedTextView(),
                getTotalVatExcludedTextView(), getVatExcludedTextView(), getDiscountLayout() })
            {
                if (view != null)
                {
                    view.Visibility = ViewStates.Gone;
                }
            }
        }

        public TextView getUpdatingTotalsTextView() => find<TextView>("updatingTotalsTextView");
        public SmartCurrencyTextView getTotalVatIncludedTextView() => find<SmartCurrencyTextView>("totalVatIncludedTextView");
        public TextView getVatIncludedTextView() => find<TextView>("vatIncludedTextView");
        public SmartCurrencyTextView getTotalVatExcludedTextView() => find<SmartCurrencyTextView>("totalVatExcludedTextView");
        public TextView getVatExcludedTextView() => find<TextView>("vatExcludedTextView");
        /// <summary>
        /// Each getter does a fresh lookup on every call; nothing is cached, so a changed root is
        /// picked up at once.
        /// </summary>
        public ViewGroup getDiscountLayout() => find<ViewGroup>("discountLayout");
        public SmartCurrencyTextView getTotalDiscountTextView() => find<SmartCurrencyTextView>("totalDiscountTextView");
        public TextView getDiscountTextView() => find<TextView>("discountTextView");

        public virtual ViewStates GetBackSeparatorViewStates()
        {
            return ViewStates.Visible;
        }

        public virtual ViewStates GetMenuSeparatorViewStates()
        {
            return ViewStates.Visible;
        }

        public void Dispose()
        {
            // After this, lookups return null and the setters no longer touch any view.
            root = null;
        }

        /// <summary>
        /// Returns null in three cases: no root, an unknown name (GetIdentifier gives 0), or a view
        /// of another type than T, because of the as cast. For example, a layout without
        /// totalDiscountTextView makes the discount setter store the value and skip the view.
        /// </summary>
        protected T find<T>(string idName) where T : View
        {
            if (root == null)
            {
                return null;
            }
            var id = root.Resources.GetIdentifier(idName, "id", root.Context.PackageName);
            return id == 0 ? null : root.FindViewById(id) as T;
        }

        private static void setMoney(SmartCurrencyTextView textView, double value)
        {
            if (textView != null)
            {
                textView.Money = value;
            }
        }
    }

    /// <summary>
    /// Top bar of the scan-cart screen: with no order yet there is nothing to go back to.
    /// </summary>
    public class ScanCartTopNavBar : DefaultTopNavBar, IScanCartTopNavBar
    {
        /// <summary>
        /// ScanCartView hides its back layout when the resolved IScanCartTopNavBar answers false,
        /// as this one always does.
        /// </summary>
        public virtual bool showBackButton()
        {
            return false;
        }
    }
}
