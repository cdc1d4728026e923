/*
 * Lets the operator scan one cart barcode, hands it to the view model and then closes. The scanner
 * lives only between OnResume and OnPause: it is resolved and set up on every resume and removed
 * on every pause. It is also paused while the side drawer is open and resumed when the drawer
 * closes. After a scan the scanner is paused at once, and the result is passed on from the UI
 * thread just before the activity finishes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// The operator scans a trolley to show only that trolley's orders.
    /// </summary>
    [Activity(Label = "AdminScanCartView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminScanCartView : MenuableActivity<AdminScanCartViewModel>
    {
        IAndroidScannerManager scannerManager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            FindViewById<TextView>(Resource.Id.scanInstructionTextView).Text = ViewModel.getScanInstructionText();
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
            // A fresh manager is resolved on every resume because OnPause removed the previous
            // one.
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            // Only barcodes of the cart type are read, inside the scan area of this layout.
            scannerManager.Initialize(SmartResolver.GetInstance<IBarcodeTypes>().getCart(), FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout));
            scannerManager.AttachOnScannedEvent((sender, parameters) =>
            {
                // Pausing happens before the switch to the UI thread, so no second scan arrives
                // while DidScanCart runs.
                scannerManager.Pause();
                RunOnUiThread(() =>
                {
                    // DidScanCart runs before Finish, so the screen below gets the cart result
                    // only after the view model has it.
                    ViewModel.DidScanCart(parameters.barcode);
                    Finish();
                });
            });
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The ?. covers a pause that comes when no manager is set.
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

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        public override void OnBackPressed()
        {
            // The order list this screen came from is still below it.
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            Finish();
        }

        protected override void OnDestroy()
        {
            // This only drops the reference, since the scanner was already removed in OnPause.
            scannerManager = null;
            base.OnDestroy();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_admin_scan_cart;
        }
    }
}
