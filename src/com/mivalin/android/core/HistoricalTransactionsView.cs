using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// The shopper's paid orders; a row's button opens its invoice.
    /// </summary>
    [Activity(Label = "HistoricalTransactionsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HistoricalTransactionsView : MenuableActivity<HistoricalTransactionsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The recycler view in the layout makes its adapter, which binds to this view's
            // historical orders.
            setNavBar();
            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            setBackNavBar();
            RemoveTotals();
        }

        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            ViewModel.GoBack();
            Finish();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_historical_transactions;
        }
    }
}
