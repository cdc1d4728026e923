/*
 * Activity where the user scans several cart barcodes into a list shown in a recycler view. The
 * view model drives the instruction text, the remove-cart button label, the visibility of the
 * navigation buttons and, in edit mode, the visibility of the remove-all button. It does this
 * through MvvmCross bindings created in OnCreate and cleared in OnDestroy. Views must be looked up
 * before the recycler, click handlers or edit-mode setup use them. Scanner setup and teardown
 * follow resume and pause, and scanned barcodes go straight to the view model.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using System;
using Shared;
using Android.Views;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Graphics;
using com.mivalin.android.core.sdk;
using Android.Telephony;
using Android.Support.V7.Widget;

using MvvmCross.Binding.BindingContext;

namespace com.mivalin.android.core
{
    [Activity(Label = "ScanMultipleCartsView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ScanMultipleCartsView : MenuableActivity<ScanMultipleCartsViewModel>, IMultipleCartListBinder
	{
        IAndroidScannerManager scannerManager;
		MultipleCartsRecyclerView cartsRecycler;
		RelativeLayout backBtnLayout;
		CustomLinearLayout buttonsLayout;

		Button removeCartButton, removeAllCArtsButton, doneButton;
		TextView scanCartsTextView;

		/// <summary>
		/// Read once from the edit-mode inspector in setupUIforEditMode; it decides which buttons
		/// are shown and whether the remove-all visibility binding is made.
		/// </summary>
		bool isEditMode;

        /// <summary>
        /// The setter, driven by the binding, shows or hides the whole button row; the getter reads
        /// the view model rather than the current view state.
        /// </summary>
        public bool ShowNavigationButtons
        {
            set {
                buttonsLayout.Visibility = value == true ? ViewStates.Visible : ViewStates.Gone;
            }
			get
			{
				return ViewModel.ShowNavigationButtons;
			}
        }

		/// <summary>
		/// The setter is inverted: the bound value is shouldHideRemoveaAllCartsbutton, so true
		/// gives Gone and false gives Visible.
		/// </summary>
		public bool removeAllCartsButtonVisibility
        {
            set {
				removeAllCArtsButton.Visibility = value == true ? ViewStates.Gone : ViewStates.Visible;
            }
			get
			{
                return !ViewModel.shouldHideRemoveaAllCartsbutton;
            }
        }

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			setNavBar();
			setupViews();

			// Passes this activity, which implements the binder interface with BindCartsList and
			// bindDidScanCart, together with the view model; setupViews must already have found
			// the recycler.
			cartsRecycler.Initilize(this, this.ViewModel);

			//Fonts
            overrideFonts(false, FindViewById<ViewGroup>(Resource.Id.constraintLayout1));
            overrideFonts(false, FindViewById<ViewGroup>(Resource.Id.navBarLayout));
            overrideFonts(true, FindViewById<ViewGroup>(Resource.Id.buttonsLayout));

			setupOnclick();

            this.CreateBinding(scanCartsTextView).For(tv => tv.Text).To((ScanMultipleCartsViewModel vm) => vm.scanInstructionText).Apply();

            // Must run before the edit-mode check below, since it sets isEditMode.
            setupUIforEditMode();
            this.CreateBinding(removeCartButton).For(b => b.Text).To((ScanMultipleCartsViewModel vm) => vm.RemoveCartText).Apply();


            this.CreateBinding(this).For(v => v.ShowNavigationButtons).To((ScanMultipleCartsViewModel vm) => vm.ShowNavigationButtons).Apply();
            if (isEditMode)
            {
                // Bound only in edit mode; outside it setupUIforEditMode has already hidden the
                // remove-all button for good.
                this.CreateBinding(this).For(b => b.removeAllCartsButtonVisibility).To((ScanMultipleCartsViewModel vm) => vm.shouldHideRemoveaAllCartsbutton).Apply();
            }

		}

       
		void setupUIforEditMode()
		{
			isEditMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
			if(isEditMode)
			{
                // In edit mode only remove-all can appear; the remove and done buttons stay hidden
                // whatever the bindings say.
                removeCartButton.Visibility = ViewStates.Gone;
                doneButton.Visibility = ViewStates.Gone;
				if(! ViewModel.shouldHideRemoveaAllCartsbutton)
				{
					removeAllCArtsButton.Visibility = ViewStates.Visible;
				}
			}
			else
			{
				removeAllCArtsButton.Visibility = ViewStates.Gone;
			}
		}

		void setupViews()
		{
            cartsRecycler = FindViewById<MultipleCartsRecyclerView>(Resource.Id.cartsRecyclerView);
			buttonsLayout = FindViewById<CustomLinearLayout>(Resource.Id.buttonsLayout);

			removeCartButton = FindViewById<Button>(Resource.Id.removeCartButton);
			removeAllCArtsButton = FindViewById<Button>(Resource.Id.removeAllCartsButton);
			// The remove-all label is set once from localized strings, unlike the remove-cart
			// label, which is bound.
			removeAllCArtsButton.Text = LanguageUtils.LocalizedString("scan_multiple_view_remove_all_carts");
			doneButton = FindViewById<Button>(Resource.Id.doneButton);

			scanCartsTextView = FindViewById<TextView>(Resource.Id.scanCartsTextView);
		}

		void setupOnclick()
		{
			// Each button calls the view model directly, wrapped by safeClickImposer.
			safeClickImposer.Impose(removeCartButton, ViewModel.GoRemoveCart);
			safeClickImposer.Impose(removeAllCArtsButton, ViewModel.removeAllCarts);
			safeClickImposer.Impose(doneButton, ViewModel.moveForeward);
		}

        void InitializeScanner()
        {
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            var barcodeManager = SmartResolver.GetInstance<IBarcodeTypes>();
            RelativeLayout scanArea = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            scannerManager.Initialize(barcodeManager.getCart(), scanArea);

            scannerManager.AttachOnScannedEvent(ViewModel.DidScanBarcode);
        }

        void DeInitializeScanner()
        {
            scannerManager.Remove();
        }

        public override void OnBackPressed()
        {
            // The same guard as in other views: one navigation per press, and it can be vetoed by
            // onInterceptBackNavigation.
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
            // Releases the scanner that InitializeScanner set up on resume; a new one is resolved
            // on the next resume.
            DeInitializeScanner();
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            // Removes the bindings made in OnCreate and through the binder methods so they stop
            // updating this activity.
            this.ClearAllBindings();
            scannerManager = null;

            base.OnDestroy();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);

            // Scanning is paused while the drawer is open so scans are not taken behind it.
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);

            scannerManager.Resume();
        }

		public void BindCartsList(IMultipleCartsListSource source)
        {
			// Keeps the recycler's cart list in step with the view model's multiple-carts
			// inspector.
			this.CreateBinding(source).For(s => s.Carts).To((ScanMultipleCartsViewModel vm) => vm.multipleCartsModelInspector.Carts).Apply();
        }

		public void bindDidScanCart(IMultipleCartListSize multipleCartsRecyclerView)
		{
            // Binds HasCarts from the inspector, so the source is told whether any cart has been
            // scanned yet.
            this.CreateBinding(multipleCartsRecyclerView).For(s => s.HasCarts).To((ScanMultipleCartsViewModel vm) => vm.multipleCartsModelInspector.HasCarts).Apply();
		}

        protected override int getContentView()
        {
            return Resource.Layout.view_scan_multiple_carts;
        }

    }
}
