/*
 * Rescan screen for an admin order: it binds the order id and item count to text views, and hands
 * each barcode read in the scan area to the view model on the UI thread. The scanner manager is
 * resolved and set up again on every resume and removed on every pause, so each visit starts from
 * a fresh scanner. The drawer pauses scanning while open, and back presses go through the shared
 * once-only guard.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core.admin
{
    /// <summary>
    /// Rescan of an order by the operator: each scanned item ticks off its row (the list in the
    /// layout binds the view model's items through its own adapter).
    /// </summary>
    [Activity(Label = "AdminOrderView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminOrderView : MenuableActivity<AdminOrderRescanViewModel>
    {
        IAndroidScannerManager scannerManager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            // Only the id and count are bound here; the list rows tick off through the layout's
            // own adapter.
            this.CreateBinding(FindViewById<TextView>(Resource.Id.orderIdTextView)).For(tv => tv.Text).To((AdminOrderRescanViewModel vm) => vm.OrderId).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.itemsCountTextView)).For(tv => tv.Text).To((AdminOrderRescanViewModel vm) => vm.Count).Apply();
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
            // Re-resolved on each resume because OnPause removed the previous one.
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            scannerManager.Initialize(SmartResolver.GetInstance<IBarcodeTypes>().getItems(), FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout));
            scannerManager.AttachOnScannedEvent((sender, parameters) =>
            {
                // Scanning is paused before the view model gets the barcode; this screen itself
                // resumes it only when the drawer closes.
                scannerManager.Pause();
                RunOnUiThread(() => ViewModel.handleItemScanned(parameters.barcode));
            });
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The null check covers a pause without a scanner having been set up.
            scannerManager?.Remove();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // The open drawer covers the scan area, so reading stops until it closes.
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
            // Skips a repeat press (BaseView clears the flag on resume) and a press that only
            // closed something shown over the screen.
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            ViewModel.GoBack();
            Finish();
        }

        protected override void OnDestroy()
        {
            this.ClearAllBindings();
            // Drops the reference; OnPause has already removed the scanner.
            scannerManager = null;
            base.OnDestroy();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_admin_order_rescan;
        }
    }
}
