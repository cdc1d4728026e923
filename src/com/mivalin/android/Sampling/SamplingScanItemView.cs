/*
 * Drives the sampling scan screen, which has a barcode scanner area, a panel for the currently
 * scanned item or cart, and a list of recent samples. Bindings made in OnCreate push the view
 * model's scanned item, scanned cart and sample list into this view's properties and into the
 * adapter. The setters only redraw the UI, and the getters read back from the view model. The item
 * and cart share one panel, and each visibility check consults the other value to decide whether
 * the panel stays shown. The scanner is built on resume and removed on pause, and scans are
 * forwarded to the view model.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using com.mivalin.Sampling.core;
using Shared;
using Shared.MivaLin.Views.Converters;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Graphics.Drawables;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Graphics;
using Android.Provider;

namespace com.mivalin.android.Sampling
{
    [Activity(Label = "SamplingScanItemView", ScreenOrientation = ScreenOrientation.SensorPortrait)]
    public class SamplingScanItemView : MenuableActivity<SamplingItemScanViewModel>
        , View.IOnLayoutChangeListener
    {

        #region Getters and Setters

        /// <summary>
        /// Assigned only in InitializeScanner, so the drawer callbacks and DeInitializeScanner rely
        /// on OnResume having run first.
        /// </summary>
        IAndroidScannerManager scannerManager;
        
        CoordinatorLayout coordinatorLayout;
        AppBarLayout appBar;
        SmartScalableTextView scanInstructionView;
        LinearLayout stickyLayout;
        ViewGroup scannedItemView;
        View recentSamplesSeparator;

        TextView recentSamplesTitle;
        RecyclerView recyclerView;

        ItemWeightSignatureView itemWeightSignatureView;

        public ItemScanRecyclerAdapter ItemScanRecyclerAdapter { get; set; }

        /// <summary>
        /// The value is not stored here: the getter reads the view model and the setter only
        /// redraws the panel through the item overload of setupSampleView.
        /// </summary>
        public ItemWeightSignatureHeader itemWeightSignatureHeader
        {
            get
            {
                return this.ViewModel.weightSignatureListModelInspector.scannedItemWeightSignature;
            }
            set
            {
                setupSampleView(value);
            }
        }

        /// <summary>
        /// Same pattern as the item property, but the Cart overload of setupSampleView fills the
        /// shared panel.
        /// </summary>
        public Cart cartWeightSignatureHeader
        {
            get
            {
                return this.ViewModel.weightSignatureListModelInspector.scannedCart;
            }
            set
            {
                setupSampleView(value);
            }
        }


        public List<ItemWeightSignatureHeader> recentSamples
        {
            get
            {
                return this.ViewModel.weightSignatureListModelInspector.weightSignatures;
            }
            set
            {
                // The coordinator layout stays visible if there are recent samples or a scanned
                // item or cart. Only the title, separator and list depend on the samples. For
                // example, an empty list with a scanned cart keeps the coordinator shown but hides
                // those three views.
                bool hasRecentSamples = value != null && value.Count > 0;
                bool hasScannedItemOrCart = cartWeightSignatureHeader != null || itemWeightSignatureHeader != null;
                var visibility = hasRecentSamples ? ViewStates.Visible : ViewStates.Gone;

                coordinatorLayout.Visibility = hasRecentSamples || hasScannedItemOrCart ? ViewStates.Visible : ViewStates.Gone;

                recentSamplesTitle.Visibility = visibility;
                recentSamplesSeparator.Visibility = visibility;
                recyclerView.Visibility = visibility;
            }
        }


        #endregion

        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            overrideFonts(false);

            // The adapter and its click listener must exist before SetAdapter and before the
            // adapter binding below, so that every holder it creates gets the listener.
            ItemScanRecyclerAdapter = new ItemScanRecyclerAdapter();
            ItemScanRecyclerAdapter.clickListener = new RecyclerClickListener(onCellClick);


            coordinatorLayout = FindViewById<CoordinatorLayout>(Resource.Id.coordinatorLayout);
            appBar = FindViewById<AppBarLayout>(Resource.Id.appbar);
            scanInstructionView = FindViewById<SmartScalableTextView>(Resource.Id.scanInstructionTitle);
            stickyLayout = FindViewById<LinearLayout>(Resource.Id.stickyLayout);
            scannedItemView = FindViewById<ViewGroup>(Resource.Id.scannedItemView);
            recentSamplesTitle = FindViewById<TextView>(Resource.Id.reacentSamples);
            recentSamplesSeparator = FindViewById<View>(Resource.Id.recentSamplesSeparator);
            recyclerView = FindViewById<RecyclerView>(Resource.Id.samplingItemsRecyclerView);

            recyclerView.SetAdapter(ItemScanRecyclerAdapter);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

            setNavBar();

            itemWeightSignatureView = new ItemWeightSignatureView(this);

            // This listener is one-shot: OnLayoutChange removes it after the first layout and
            // sizes the app bar from it.
            scanInstructionView.AddOnLayoutChangeListener(this);

            FindViewById<ImageView>(Resource.Id.scanInstructionImage).SetImageResource(Resource.Drawable.scan_items_view_icon);


            #region Bindings

            // The same view model list is bound twice: to the adapter for its rows and to
            // recentSamples for visibility. The item and cart bindings come first because the
            // recentSamples setter reads both values.
            var scannedWeightSignatureBindingSet = this.CreateBinding(this);
            scannedWeightSignatureBindingSet.For(v => v.itemWeightSignatureHeader)
                                            .To<SamplingItemScanViewModel>(vm => vm.weightSignatureListModelInspector.scannedItemWeightSignature);
			scannedWeightSignatureBindingSet.Apply();

            var scannedCartBindingSet = this.CreateBinding(this);
            scannedCartBindingSet.For(v => v.cartWeightSignatureHeader)
                                 .To<SamplingItemScanViewModel>(vm => vm.weightSignatureListModelInspector.scannedCart);
            scannedCartBindingSet.Apply();

            var recyclerViewBindingSet = this.CreateBinding(ItemScanRecyclerAdapter);
            recyclerViewBindingSet.For(v => v.weightSignatures).To<SamplingItemScanViewModel>(vm => vm.weightSignatureListModelInspector.weightSignatures);
            recyclerViewBindingSet.Apply();

            var recentSamplesBindingSet = this.CreateBinding(this);
            recentSamplesBindingSet.For(v => v.recentSamples).To<SamplingItemScanViewModel>(vm => vm.weightSignatureListModelInspector.weightSignatures);
            recentSamplesBindingSet.Apply();

            #endregion
        }

        void onCellClick(View view, int position)
        {
            // A position of -1 comes from the scanned-item panel rather than from a list row.
            ViewModel.sampleChosen(position);
        }

        private void setupSampleView(ItemWeightSignatureHeader currentItemWeightSignature)
        {


            // The panel stays shown while a cart is still scanned, even if the item was cleared.
            setSampleViewVisible(currentItemWeightSignature != null || cartWeightSignatureHeader != null);

            if (currentItemWeightSignature != null)
            {
                itemWeightSignatureView.itemDecriptionTextView.Text = new ItemNameConverter().Convert(currentItemWeightSignature);

                itemWeightSignatureView.samplesTextView.Prefix = LanguageUtils.LocalizedString("samplingItemScanSamplesTitle"); 
                itemWeightSignatureView.samplesTextView.ValueText =(currentItemWeightSignature.validSamplesCount.ToString() ?? "");

                itemWeightSignatureView.weightTextView.Prefix = LanguageUtils.LocalizedString("samplingItemScanAvgWeightTitle");
                itemWeightSignatureView.weightTextView.Postfix = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Lb));

                itemWeightSignatureView.weightTextView.ValueText = UnitOfMeasureUtils.GetDisplayableWeight(currentItemWeightSignature.avgWeight, UnitOfMeasure.Lb);


                itemWeightSignatureView.barcodeTextView.Visibility = ViewStates.Visible;
                itemWeightSignatureView.barcodeTextView.Prefix = LanguageUtils.LocalizedString("barcode");

                // An empty or null barcode shows the localized no-samples text instead of a blank
                // value.
                if (String.IsNullOrEmpty(currentItemWeightSignature.barcode))
                {
                     itemWeightSignatureView.barcodeTextView.ValueText = LanguageUtils.LocalizedString("samplingItemNoSamples");
                 }
                 else
                {
                   itemWeightSignatureView.barcodeTextView.ValueText = currentItemWeightSignature.barcode;
                }



                var imageViewAssociator = new ImageViewItemAssociator();
                imageViewAssociator.associate(itemWeightSignatureView.itemImageView, currentItemWeightSignature);

                // Clicking the scanned-item panel reports position -1 through the same path as
                // list cells.
                safeClickImposer.Impose(scannedItemView, () => onCellClick(scannedItemView, -1));

                // Item Row Info Extender.
                var altDelegateInstance = SmartResolver.GetInstance<IItemRowInfoExtenderGeneralViewDelegate>();
                // As in the adapter, the optional extender adds row info to the panel when one is
                // resolved.
                altDelegateInstance?.Initilize(itemWeightSignatureView, currentItemWeightSignature);
            }
        }

        private void setupSampleView(Cart cart)
        {
            // The cart overload mirrors the item one, keeping the panel shown while an item is
            // still scanned.
            setSampleViewVisible(cart != null || itemWeightSignatureHeader != null);

            if (cart != null)
            {
                var cartTypesConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();

                itemWeightSignatureView.samplesTextView.Prefix = LanguageUtils.LocalizedString("samplingItemScanSamplesTitle");

                itemWeightSignatureView.weightTextView.Prefix = LanguageUtils.LocalizedString("samplingCartScanWeightTitle");
                itemWeightSignatureView.weightTextView.Postfix = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Lb));
                itemWeightSignatureView.weightTextView.ValueText = UnitOfMeasureUtils.GetDisplayableWeight(cart.weight, UnitOfMeasure.Lb);
                itemWeightSignatureView.barcodeTextView.Visibility = ViewStates.Visible;

                // A cart with no type shows the upper-cased unknown-cart label. Otherwise the
                // description comes from the cart types configuration.
                if (!cart.type.HasValue)
                {
                    var capitalCase = LanguageUtils.LocalizedString("samplingItemScanUnknownCart").ToUpper();
                    itemWeightSignatureView.itemDecriptionTextView.Text = capitalCase;
                }
                else
                {
                    itemWeightSignatureView.itemDecriptionTextView.Text = cartTypesConfiguration.GetScanInstructionText(cart.type, "{cartType}");
                }


                // The sample count is derived from the weight. For example, 12.5 gives "1", and
                // 0.0 or a negative value gives "0".
                if (cart.weight > 0.0)
                {
                    itemWeightSignatureView.samplesTextView.ValueText = "1";
                }
                else
                {
                    itemWeightSignatureView.samplesTextView.ValueText = "0";
                }

                var cartNameProperty = "cartTypeId";
                var cartName = cartTypesConfiguration.GetScanInstructionText(cart.type, cartNameProperty);

                // Without an id, the prefix joins the cart name with the no-samples text and the
                // value is left blank. With an id, the id is shown after the name.
                if (!cart.id.HasValue)
                {
                    itemWeightSignatureView.barcodeTextView.Prefix = cartName + " " + LanguageUtils.LocalizedString("samplingItemNoSamples");
                    itemWeightSignatureView.barcodeTextView.ValueText = "";
                }
                else
                {
                    itemWeightSignatureView.barcodeTextView.Prefix = cartName;
                    itemWeightSignatureView.barcodeTextView.ValueText = cart.id.ToString() ?? "";
                }

                // The drawable is looked up by a name built from "ic_" and the configured type.
                // GetIdentifier returns 0 when no drawable matches.
                var cartIconName = "ic_" + cartTypesConfiguration.getScanInstructionResourceCartType(cart.type);
                var cartIconId = Resources.GetIdentifier(cartIconName, "drawable", PackageName);
                itemWeightSignatureView.itemImageView.SetImageResource(cartIconId);

                // A cart panel click goes to cartChosen rather than through onCellClick.
                safeClickImposer.Impose(scannedItemView, () => ViewModel.cartChosen());
            }
        }

        void setSampleViewVisible(bool visible)
        {
            // The cast yields layout params only while stickyLayout is a direct child of the
            // CoordinatorLayout.
            CoordinatorLayout.LayoutParams stickyLayoutparams = stickyLayout.LayoutParameters as CoordinatorLayout.LayoutParams;

            // Showing the panel hides the app bar and drops the scrolling behavior, so the sticky
            // layout no longer positions itself relative to the app bar. The visibility guards
            // skip assignments that would not change anything.
            if (visible == true)
            {

                if (appBar.Visibility != ViewStates.Gone)
                    appBar.Visibility = ViewStates.Gone;

                if (coordinatorLayout.Visibility != ViewStates.Visible)
                    coordinatorLayout.Visibility = ViewStates.Visible;

                if (scannedItemView.Visibility != ViewStates.Visible)
                    scannedItemView.Visibility = ViewStates.Visible;

                stickyLayoutparams.Behavior = null;
            }
            else
            {
                if (scannedItemView.Visibility != ViewStates.Gone)
                    scannedItemView.Visibility = ViewStates.Gone;

                // The coordinator is hidden only when there are also no recent samples to show.
                bool hasRecentSamples = recentSamples != null && recentSamples.Count > 0;
                if (!hasRecentSamples && coordinatorLayout.Visibility != ViewStates.Gone)
                    coordinatorLayout.Visibility = ViewStates.Gone;

                if (appBar.Visibility != ViewStates.Visible)
                    appBar.Visibility = ViewStates.Visible;

                // With the app bar back, the scrolling behavior lays the sticky layout out beneath
                // it and scrolls it with the bar.
                stickyLayoutparams.Behavior = new AppBarLayout.ScrollingViewBehavior();
            }

            // Reassigning the params applies the behavior change made above.
            stickyLayout.LayoutParameters = stickyLayoutparams;
        }

        /// <summary>
        /// Runs on every resume. It sets up the scanner in the scan area with all barcode types,
        /// hooks scan events, adds the manual barcode button, and then tells the view model the
        /// scanner is ready.
        /// </summary>
        void InitializeScanner()
        {
            //Initialize the plugin manager for scanning.
            scannerManager = Shared.SmartResolver.GetInstance<IAndroidScannerManager>();
            var barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();

            var scanInstructionLayout = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            
            scannerManager.Initialize(barcodeTypes.getAll(), scanInstructionLayout);


            scannerManager.AttachOnScannedEvent(this.DidScanBarcode);
            scannerManager.AddManualBarcodeButton(FindViewById<RelativeLayout>(Resource.Id.containerLayout), null);

            ViewModel.OnScannerInitialized();
        }

        void DeInitializeScanner()
        {
            // Paired with InitializeScanner, which builds the scanner again on the next resume.
            scannerManager.Remove();
        }

        void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            ViewModel.OnScanBarcode(parameters.barcode, parameters.action);
        }

        #region MenuableActivity
        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // Scanning is paused while the drawer covers the screen and resumed when it closes.
            scannerManager.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager.Resume(false);
        }
        #endregion

        public override void OnBackPressed()
        {
            // Once backPressed is set, later presses are ignored. If the interception check
            // returns false, the flag stays unset and nothing happens.
            if (backPressed)
            {
                return;
            }
            if (!onInterceptBackNavigation()) return;
            backPressed = true;
            ViewModel.OnBackPressed();
        }

        /// <summary>
        /// Raises the resume event.
        /// </summary>
        protected override void OnResume()
        {
           

            base.OnResume();
            // The scanner is rebuilt after the base resume.
            InitializeScanner();
        }

        /// <summary>
        /// Raises the pause event.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            DeInitializeScanner();
          
            // A garbage collection is forced right after the scanner is removed.
            System.GC.Collect();
        }

        #region OnLayoutChangedListener
        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            // Handles only the instruction view, and only once. It copies that view's measured
            // height into the app bar, so a measured height of 240 px gives a 240 px app bar.
            if(v == scanInstructionView)
            {
                scanInstructionView.RemoveOnLayoutChangeListener(this);

                CoordinatorLayout.LayoutParams layoutParams = appBar.LayoutParameters as CoordinatorLayout.LayoutParams;
                layoutParams.Height = scanInstructionView.MeasuredHeight;

                appBar.LayoutParameters = layoutParams;
            }
        }
        #endregion

        protected override int getContentView()
        {
            return Resource.Layout.view_sampling_scan;
        }
    }
}
