/*
 * Binds the checkout totals and item count, offers the split-bill checkbox, and runs a scanner for
 * wave barcodes while the screen is in the foreground. The scanner is created and attached in
 * OnResume and removed in OnPause. It is paused while the drawer is open. A scanned wave is stored
 * in the transaction lifecycle manager and then triggers the same goToVerify as the verify button.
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
    /// Checkout: the order totals, the split-bill choice and the instruction to scan the wave
    /// barcode; a scanned wave barcode (or the verify button) goes on to cart verification.
    /// </summary>
    [Activity(Label = "GoToCheckoutView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GoToCheckoutView : MenuableActivity<GoToCheckoutViewModel>
    {
        /// <summary>
        /// Set in OnResume; it stays null before the first resume, so every later use goes through
        /// ?. guards.
        /// </summary>
        IAndroidScannerManager scannerManager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();

            this.CreateBinding(FindViewById<TextView>(Resource.Id.priceTextView)).For(tv => tv.Text).To((GoToCheckoutViewModel vm) => vm.Price).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.totalGrossPriceTextView)).For(tv => tv.Text).To((GoToCheckoutViewModel vm) => vm.TotalGrossPrice).Apply();
            this.CreateBinding(FindViewById<SmartCurrencyTextView>(Resource.Id.totalDiscountTextView)).For(tv => tv.Money).To((GoToCheckoutViewModel vm) => vm.TotalReductionPrice).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.itemsCountTextView)).For(tv => tv.Text).To((GoToCheckoutViewModel vm) => vm.Count).Apply();

            var splitBill = FindViewById<CheckBox>(Resource.Id.splitBillCheckBox);
            // Checked is set before the handler is attached on the following lines, so showing the
            // stored choice does not call SetSplitBill back.
            splitBill.Checked = ViewModel.GetSplitBill();
            // The choice is offered only where the configuration allows a split bill.
            splitBill.Visibility = ViewModel.GetAppConfiguration().userFlowConfiguration.allowSplitBill ? ViewStates.Visible : ViewStates.Gone;
            splitBill.CheckedChange += (sender, e) => ViewModel.SetSplitBill(e.IsChecked);

            safeClickImposer.Impose(FindViewById(Resource.Id.verifyButton), ViewModel.goToVerify);
            safeClickImposer.Impose(FindViewById(Resource.Id.refreshButton), () => ViewModel.RefreshOrder(null));
            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            setBackNavBar();
        }

        protected override void OnResume()
        {
            base.OnResume();
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            // The scanner reads only the wave barcode types from IBarcodeTypes and draws into
            // scanAreaLinearLayout.
            scannerManager.Initialize(SmartResolver.GetInstance<IBarcodeTypes>().getWave(), FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout));
            scannerManager.AttachOnScannedEvent(didScanWave);
        }

        void didScanWave(object sender, BarcodeEntryParameters parameters)
        {
            // Pausing first stops a second scan from arriving while this one moves on to
            // verification.
            scannerManager.Pause();
            // The wave barcode is kept for the validation, as the scan screen does with a wave QR.
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(parameters.barcode.Data);
            // Posted to the UI thread so the navigation runs there whichever thread raised the
            // scan event.
            RunOnUiThread(ViewModel.goToVerify);
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Removed on every pause; the next OnResume resolves and initializes it again.
            scannerManager?.Remove();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // Scanning stops while the drawer covers the screen and resumes in OnDrawerClosed.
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
            backPressed = true;
            ViewModel.GoBack();
            Finish();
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
            return Resource.Layout.view_go_to_checkout;
        }
    }
}
