/*
 * Starts or swaps an order by scanning a cart barcode. The scanner is initialized for cart types
 * on each resume, removed on pause and paused while the drawer is open. Each scan goes straight to
 * ViewModel.DidScanBarcode. Back, whether from the system or the back layout, is left to
 * IScanCartViewNavigator, which decides whether this screen finishes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// The first shopper screen: scan the trolley barcode to start (or swap) an order.
    /// </summary>
    [Activity(Label = "ScanCartView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScanCartView : MenuableActivity<ScanCartViewModel>
    {
        IAndroidScannerManager scannerManager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();

            this.CreateBinding(FindViewById<TextView>(Resource.Id.scanInstructionTextView)).For(tv => tv.Text).To((ScanCartViewModel vm) => vm.scanInstructionText).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.moreThanOneCartTextView)).For(tv => tv.Text).To((ScanCartViewModel vm) => vm.moreThenOneCartText).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.priceTextView)).For(tv => tv.Text).To((ScanCartViewModel vm) => vm.Price).Apply();

            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            // The back button shows only when there is an active order to go back to.
            var backLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
            backLayout.Visibility = SmartResolver.GetInstance<IScanCartTopNavBar>().showBackButton() ? ViewStates.Visible : ViewStates.Gone;
            // Clicks on the back layout go through OnBackPressed, so they get the same guards as
            // the system back key.
            safeClickImposer.Impose(backLayout, OnBackPressed);
            // This screen shows no totals.
            RemoveTotals();
            FindViewById<View>(Resource.Id.separatorMenu).Visibility = topNavBarView.GetMenuSeparatorViewStates();
            // Both separators take their visibility from the top bar; the default bar returns
            // Visible for each.
            FindViewById<View>(Resource.Id.separatorBack).Visibility = topNavBarView.GetBackSeparatorViewStates();
        }

        protected override void OnResume()
        {
            base.OnResume();
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            scannerManager.Initialize(SmartResolver.GetInstance<IBarcodeTypes>().getCart(), FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout));
            // Unlike the checkout screen, the scanner is not paused here; handling each scan is
            // left to the view model.
            scannerManager.AttachOnScannedEvent(ViewModel.DidScanBarcode);
        }

        protected override void OnPause()
        {
            base.OnPause();
            scannerManager?.Remove();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            scannerManager?.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager?.Resume();
        }

        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation()) return;
            // backPressed is set only when the navigator invokes the callback, so if it does not
            // finish the screen, later back presses are still handled.
            SmartResolver.GetInstance<IScanCartViewNavigator>().NavigateBack(() => { backPressed = true; Finish(); });
        }

        protected override void OnDestroy()
        {
            this.ClearAllBindings();
            // Dropped so the destroyed activity holds no scanner.
            scannerManager = null;
            base.OnDestroy();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_scan_cart;
        }
    }
}
