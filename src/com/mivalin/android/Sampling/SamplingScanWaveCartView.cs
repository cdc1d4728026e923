/*
 * Portrait activity that shows a cart's current weight beside the weight of a newly scanned wave
 * before the cart is saved. The view model's scan-cart inspector feeds the screen through
 * bindings: the two weight strings go to the value views, and its didScanWave and
 * didChooseCartType flags drive this activity's didScanWave and needToChooseCartType setters,
 * which show or hide layouts and recompute the done button. The cart and basket buttons set
 * chosenCartType, and done passes it to saveCart. The scanner is set up in OnResume, removed in
 * OnPause and paused while the drawer is open, and each scan goes to the view model.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Support.V4.Content;
using Android.Widget;
using Android.Graphics;

using MvvmCross.Binding.BindingContext;
using com.mivalin.android.core.sdk;
using Shared;
using com.mivalin.devices.api;
using com.mivalin.Sampling.core;

namespace com.mivalin.android.Sampling
{
    [Activity(Label = "SamplingScanWaveCartView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SamplingScanWaveCartView : MenuableActivity<SamplingScanWaveCartViewModel>
    {
        #region Vars

        private IAndroidScannerManager scannerManager;

        private ViewGroup currentWeightLayout;
        private ViewGroup newWeightLayout;

        private Button doneButton;

        private ViewGroup cartTypeLayout;

        /// <summary>
        /// Starts at None, the enum default, and changes only when the cart or basket button is
        /// tapped.
        /// </summary>
        private ChosenCartType chosenCartType;

        #endregion Vars

        #region Lifecycle

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Handed to the view model, which calls it to clear this activity's bindings when
            // navigating back.
            ViewModel.onBackNavigation = onBackNavigation;

            setNavBar();

            currentWeightLayout = FindViewById<ViewGroup>(Resource.Id.currentWeightLayout);
            newWeightLayout = FindViewById<ViewGroup>(Resource.Id.newWeightLayout);

            overrideFonts(false);
            overrideFonts(true, currentWeightLayout.Parent as ViewGroup);

            doneButton = FindViewById<Button>(Resource.Id.doneButton);
            safeClickImposer.Impose(doneButton, () => {
                // chosenCartType can still be None here when the model already had a cart type and
                // the chooser was hidden.
                ViewModel.saveCart(chosenCartType);
            });

            cartTypeLayout = FindViewById<ViewGroup>(Resource.Id.cartTypeLayout);

            Button cartTypeButton = FindViewById<Button>(Resource.Id.cartTypeButton);
            Button basketTypeButton = FindViewById<Button>(Resource.Id.basketTypeButton);

            safeClickImposer.Impose(cartTypeButton, () => {chosenCartType = ChosenCartType.Cart; cartTypeChosen();});
            safeClickImposer.Impose(basketTypeButton, () => { chosenCartType = ChosenCartType.basket; cartTypeChosen(); });

            // First pass with None leaves both buttons unselected and sets the done button's
            // starting state.
            cartTypeChosen();
        }

        protected override void LoadView()
        {
            string uomLabel = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kg));
            // Both weight labels name kilograms as the unit, taken from the localized unit string.
            string uomString = "(" + uomLabel + ")";

            TextView currentWeightTextView = FindViewById<TextView>(Resource.Id.currentWeightTextView);
            currentWeightTextView.Text = LanguageUtils.LocalizedString("samplingWaveCurrentWeight") + " " + uomString + ":";
            SmartDescriptionedTextView currentWeightValueTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.currentWeightValueTextView);
            // One-way binding: the value view shows the inspector's formatted current cart weight.
            this.CreateBinding(currentWeightValueTextView).For(tv => tv.ValueText).To((SamplingScanWaveCartViewModel vm) => vm.samplingScanCartModelInspector.currentCartWeightStr).Apply();

            TextView newWeightTextView = FindViewById<TextView>(Resource.Id.newWeightTextView);
            newWeightTextView.Text = LanguageUtils.LocalizedString("samplingWaveNewWeight") + " " + uomString + ":";
            SmartDescriptionedTextView newWeightValueTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.newWeightValueTextView);
            this.CreateBinding(newWeightValueTextView).For(tv => tv.ValueText).To((SamplingScanWaveCartViewModel vm) => vm.samplingScanCartModelInspector.scannedWaveWeightStr).Apply();

            // Binds to this activity's own property, so each change of the inspector flag runs the
            // didScanWave setter below.
            this.CreateBinding(this).For(v => v.didScanWave).To((SamplingScanWaveCartViewModel vm) => vm.samplingScanCartModelInspector.didScanWave).Apply();
            // The target is needToChooseCartType but the source is didChooseCartType. The setter
            // therefore receives the chosen flag, and true hides the cart-type layout.
            this.CreateBinding(this).For(v => v.needToChooseCartType).To((SamplingScanWaveCartViewModel vm) => vm.samplingScanCartModelInspector.didChooseCartType).Apply();

            base.LoadView();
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

            GC.Collect();
        }

        #endregion Lifecycle

        #region Navigation

        public override void OnBackPressed()
        {
            // Drops repeat presses once one is under way, and stops when onInterceptBackNavigation
            // returns false.
            if (backPressed || !onInterceptBackNavigation()) {
                return;
            }

            // Set before calling the view model so that a second press during navigation is
            // ignored.
            backPressed = true;
            ViewModel.OnBackPressed();
        }

        private void onBackNavigation()
        {
            // Clearing the bindings stops the inspector from pushing values into this activity's
            // views after it navigates away.
            this.ClearAllBindings();
        }

        #endregion Navigation

        #region View

        public bool didScanWave {
            get {
                // The getter reads the inspector directly rather than a stored copy of the bound
                // value.
                return ViewModel.samplingScanCartModelInspector.didScanWave;
            }
            set {
                // The bound value is used only for the new-weight row's visibility. The
                // done-button check reads the flag back through the getter.
                var vis = value ? ViewStates.Visible : ViewStates.Gone;
                newWeightLayout.Visibility = vis;
                setDoneButtonClickable();
            }
        }

        /// <summary>
        /// Gives the picked button the colored background and the other the black one (both black
        /// for None), then refreshes the done button.
        /// </summary>
        private void cartTypeChosen()
        {
            Int32 selectedBackgroundResource = Resource.Drawable.square_colored_background;
            Int32 notSelectedBackgroundResource = Resource.Drawable.square_black_background;

            Button cartTypeButton = FindViewById<Button>(Resource.Id.cartTypeButton);
            Button basketTypeButton = FindViewById<Button>(Resource.Id.basketTypeButton);

            switch (this.chosenCartType) {
                case ChosenCartType.None:
                    cartTypeButton.SetBackgroundResource(notSelectedBackgroundResource);
                    basketTypeButton.SetBackgroundResource(notSelectedBackgroundResource);
                    break;
                case ChosenCartType.Cart:
                    cartTypeButton.SetBackgroundResource(selectedBackgroundResource);
                    basketTypeButton.SetBackgroundResource(notSelectedBackgroundResource);
                    break;
                case ChosenCartType.basket:
                    cartTypeButton.SetBackgroundResource(notSelectedBackgroundResource);
                    basketTypeButton.SetBackgroundResource(selectedBackgroundResource);
                    break;
                default:
                    break;
            }

            setDoneButtonClickable();
        }

        /// <summary>
        /// The getter is the inverse of the inspector's didChooseCartType, and the setter receives
        /// that same flag through the binding. True hides the chooser and false shows it.
        /// </summary>
        public bool needToChooseCartType {
            get {
                return !ViewModel.samplingScanCartModelInspector.didChooseCartType;
            }
            set {
                var vis = value ? ViewStates.Gone : ViewStates.Visible;
                cartTypeLayout.Visibility = vis;
                setDoneButtonClickable();
            }
        }

        private Boolean doneButtonEnabled {
            get {
                // Example: the model has no cart type, chosenCartType is None and a wave is
                // scanned, so (false || false) && true = false. Tapping Basket makes it true. If
                // the model already has a type, only the wave scan matters.
                return (!needToChooseCartType || chosenCartType != ChosenCartType.None) && didScanWave;
            }
        }

        private void setDoneButtonClickable()
        {
            Boolean enableDoneButton = doneButtonEnabled;

            // Clickability follows the same rule that sets the background alpha below.
            doneButton.Clickable = enableDoneButton;

            Int32 doneBtnBgResource = Resource.Color.samplingCartDoneButtonBackgound;
            Int32 doneBtnBgColorInt = ContextCompat.GetColor(this, doneBtnBgResource);
            Android.Graphics.Color doneBtnBgColor = new Android.Graphics.Color(doneBtnBgColorInt);
            // Keeps the base color and sets alpha to 255 when enabled or 127, about half opacity,
            // when disabled.
            doneBtnBgColor.A = (Byte)(enableDoneButton ? 255 : 127);
            doneButton.SetBackgroundColor(doneBtnBgColor);
        }

        #endregion View

        #region Scanner

        private void InitializeScanner()
        {
            // Resolved again on each resume, with allowed types limited to those returned by
            // IBarcodeTypes.getWave.
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();

            var BarcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();
            var allowedTypes = BarcodeTypes.getWave();

            var scanLayout = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            scannerManager.Initialize(allowedTypes, scanLayout, false);

            // Every scan from the manager is routed to DidScanBarcode.
            scannerManager.AttachOnScannedEvent(DidScanBarcode);
        }

        private void DeInitializeScanner()
        {
            // Pairs with InitializeScanner, so scannerManager must have been set by an earlier
            // OnResume.
            scannerManager.Remove();
        }

        private void DidScanBarcode(object sender, BarcodeEntryParameters e)
        {
            SmartBarcode barcode = e.barcode;
            // Only the barcode is passed on. The rest of the entry parameters are not used.
            ViewModel.DidScanBarcode(barcode);
        }

        protected override bool CanShowAdminLogin()
        {
            // This screen never offers the admin login.
            return false;
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // Scanning is paused while the drawer covers the screen, and OnDrawerClosed resumes
            // it.
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager.Resume(false);
        }

        #endregion Scanner

        #region Content View

        protected override int getContentView()
        {
            return Resource.Layout.view_sampling_scan_wave;
        }

        #endregion Content View
    }

}
