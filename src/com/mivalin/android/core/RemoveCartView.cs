/*
 * Activity for removing a cart by scanning its barcode. The scan instruction text is bound from
 * the view model. The scanner is set up on each resume and torn down on each pause, and it is
 * paused while the side drawer is open. Cancel, back and the nav-bar back layout each lead to
 * navigation. Cancel and hardware back go through the same guarded path into the view model's
 * GoBack. The nav-bar back layout picks its target from whether the order still has carts.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Shared;
using System;
using Android.Views;
using com.mivalin.android.core.sdk;

using MvvmCross.Binding.BindingContext;

namespace com.mivalin.android.core
{
    [Activity(Label = "RemoveCartView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RemoveCartView : MenuableActivity<RemoveCartViewModel>
    {
        /// <summary>
        /// Filled anew in InitializeScanner on every resume, so drawer callbacks assume the
        /// activity has been resumed at least once.
        /// </summary>
        IAndroidScannerManager scannerManager;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            setNavBar();
            overrideFonts(false, FindViewById<ViewGroup>(Resource.Id.constraintLayout1));
            overrideFonts(false, FindViewById<ViewGroup>(Resource.Id.navBarLayout));
            overrideFonts(true, FindViewById<Button>(Resource.Id.cancelButton));

            String language = LanguageUtils.GetLanguage().code;
            Button cancelBtn = FindViewById<Button>(Resource.Id.cancelButton);
            // Both "he" and "iw" are checked because either code can denote Hebrew; in that case
            // the right-to-left background drawable is used.
            if (language == "he" || language == "iw") {
                cancelBtn.SetBackgroundResource(Resource.Drawable.button_multicart_cancel_background_RTL);
            }
            // Cancel goes through OnBackPressed so it shares the duplicate-press guard and the
            // interception check.
            safeClickImposer.Impose(cancelBtn, () =>
            {
                OnBackPressed();
            });
            TextView removeBtn = FindViewById<TextView>(Resource.Id.removeCartTextView);
            // Keeps the instruction label in sync with the view model instead of setting it once.
            this.CreateBinding(removeBtn).For(tv => tv.Text).To((RemoveCartViewModel vm) => vm.scanInstructionText).Apply();

        }

		protected override void setNavBar()
        {
			base.setNavBar();

			RelativeLayout backBtn = FindViewById<RelativeLayout>(Resource.Id.backLayout);
			safeClickImposer.Impose(backBtn, () =>
			{
                // If the order still has carts, navigation is handed to the localization utility
                // with an active order; otherwise the user returns to scanning the first cart.
                if (ViewModel.GetSmartOrder().carts.Count > 0)
                {
                    ILocalizationUtil localizuti = SmartResolver.GetInstance<ILocalizationUtil>();
                    localizuti.NavigateWithActiveOrder(false);
                }
				else{
                    SmartNavigator.Instance.Navigate<ScanCartViewModel>();
				}
                
			});

			RemoveTotals();

            TextView title = FindViewById<TextView>(Resource.Id.titleTextView);
			title.Visibility = ViewStates.Gone;

            TextView done = FindViewById<TextView>(Resource.Id.doneTextView);
            done.Text = LanguageUtils.LocalizedString("close");

            View topSeperator = FindViewById<View>(Resource.Id.separatorMenu);
            View bottomSeperator = FindViewById<View>(Resource.Id.separatorBack);
            // Separator visibility is copied from the shared top nav bar so both separators match
            // its state.
            topSeperator.Visibility = topNavBarView.GetMenuSeparatorViewStates();
            bottomSeperator.Visibility = topNavBarView.GetBackSeparatorViewStates();
		}

  		/// <summary>
  		/// Runs on every OnResume, so a fresh scanner manager is resolved, bound to the scan area
  		/// and wired to the view model each time.
  		/// </summary>
  		void InitializeScanner()
        {
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            var barcodeManager = SmartResolver.GetInstance<IBarcodeTypes>();
            RelativeLayout scanArea = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            scannerManager.Initialize(barcodeManager.getCart(), scanArea);

            scannerManager.AttachOnScannedEvent(ViewModel.DidScanBarcode);
        }

        /// <summary>
        /// Paired with InitializeScanner and called from OnPause, so the scanner is released
        /// whenever the activity leaves the foreground.
        /// </summary>
        void DeInitializeScanner()
        {
            scannerManager.Remove();
        }

        public override void OnBackPressed()
        {
            // backPressed blocks a second navigation while the first is under way, and an
            // intercepting handler returning false cancels the back action.
            if (backPressed || onInterceptBackNavigation() == false) return;

            backPressed = true;

            ViewModel.GoBack();
        }

        protected override void OnResume()
        {
            base.OnResume();
            InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            DeInitializeScanner();
            // A collection is forced after releasing the scanner on pause.
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            scannerManager = null;

            base.OnDestroy();
        }

		public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);

            // Scanning is suspended while the drawer covers the screen and resumed when it closes.
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);

            scannerManager.Resume();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_remove_cart;
        }


        
    }
}
