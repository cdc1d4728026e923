/*
 * Drives the payment tower checkout screen: scanning a barcode at the tower, an optional bag
 * choice, and then a cashier payment barcode with the order total. OnCreate finds the views and,
 * for orders already Paid, Locked or Pending, shows the barcode at once. LoadView binds the bag
 * list, the finished-with-bags flag and the price to the view model, then hands its bags manager
 * to the bags view. The scanner is initialized on resume and removed on pause, and it is paused
 * while the drawer is open or the bags view is showing. The checkout and bags layouts are swapped
 * by animating alpha and horizontal offset, or by toggling visibility when animations are off.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.Constraints;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using com.mivalin.android.core;
using com.mivalin.android.core.sdk;
using com.mivalin.payment.PaymentTower.core;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.payment.PaymentTower
{
    [Activity(Label = "PaymentTowerView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PaymentTowerView : MenuableActivity<PaymentTowerViewModel>, HeaderControlDelegate, HeaderViewDelegate, IFinishedWithBagsDelegate 
    {
        private HeaderView headerView;
        private IAndroidScannerManager scannerManager;
        private RelativeLayout scannerLayout;
        private SmartScalableTextView instructionsTitle;
        private SmartScalableTextView totalPriceTitle;
        private ImageView scanInstructionsImage;
        private TextView barcodeTextView;
        private SmartCurrencyTextView totalPrice;
        private BagsView bagsLayout;
        private ConstraintLayout checkoutLayout;
        /// <summary>
        /// Offset used by the bag view slide animations; it is assigned in getScreenWidthInPixel.
        /// </summary>
        private int screenWidthInPixel;
        /// <summary>
        /// Binding target for the bag list and the finished flag; it is created with this activity,
        /// which implements IFinishedWithBagsDelegate.
        /// </summary>
        private FinishedWithBagsListener finishedListener;
        private WebView progressAnimationWebView;
        /// <summary>
        /// Taken from the view model's attributes; it decides whether the layout swaps animate and
        /// whether the progress web view loads its asset.
        /// </summary>
        protected bool needAnimations;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.needAnimations = this.shouldPerformAnimation();
            this.finishedListener = new FinishedWithBagsListener(this);
            this.scannerManager   = SmartResolver.GetInstance<IAndroidScannerManager>();

            this.instructionsTitle = this.FindViewById<SmartScalableTextView>(Resource.Id.paymentTowerInstructionsTextView);
            this.totalPriceTitle = this.FindViewById<SmartScalableTextView>(Resource.Id.totalPriceTitleTextView);
            this.scanInstructionsImage = this.FindViewById<ImageView>(Resource.Id.paymentTowerInstructionsImageView);
            this.scanInstructionsImage.SetImageResource(Resource.Drawable.paymentTowerInstructionImage);
            this.barcodeTextView = this.FindViewById<TextView>(Resource.Id.cashierPaymentOrderIdTextView);
            this.totalPrice = this.FindViewById<SmartCurrencyTextView>(Resource.Id.totalPriceCurrencyTV);
            this.headerView = this.FindViewById<HeaderView>(Resource.Id.topHeader);
            this.bagsLayout = this.FindViewById<BagsView>(Resource.Id.bagsLayout);
            this.checkoutLayout = this.FindViewById<ConstraintLayout>(Resource.Id.paymentTowerLayout);

            // Must run before setCashierBarcode, because that method hides the web view field
            // assigned here.
            this.setProgressAnimation();
            
            this.barcodeTextView.Text = "";
            this.totalPriceTitle.Text = LanguageUtils.LocalizedString("totalPriceTitle");
            this.instructionsTitle.Text = LanguageUtils.LocalizedString("paymentTowerTitle");
            this.headerView.controlDelegate = this;
            this.headerView.viewDelegate = this;

            // Checkout starts fully visible and bags fully transparent; the bags view only becomes
            // visible in animateBagsView.
            if(this.bagsLayout != null)
            {
                this.checkoutLayout.Alpha = 1;
                this.bagsLayout.Alpha = 0;
            }

            // The two font calls use opposite flags, so the price and instructions are styled
            // differently from the price title and the barcode text.
            FontsManager.Instance.overrideFonts(new System.Collections.Generic.List<Android.Views.View> { totalPrice , instructionsTitle }, true);
            FontsManager.Instance.overrideFonts(new System.Collections.Generic.List<Android.Views.View> { totalPriceTitle, barcodeTextView }, false);

            var order = ViewModel.GetSmartOrder();
            // Orders in Paid, Locked or Pending status show the cashier barcode right away; for
            // any other status it appears only when bagsViewBindHandler or FinishedChoosingBags
            // calls setCashierBarcode.
            if(order.status == OrderStatus.Paid || order.status == OrderStatus.Locked || order.status == OrderStatus.Pending)
            {
                this.setCashierBarcode();
            }
        }

        protected override void LoadView()
        {
            base.LoadView();
            // These bindings feed the listener, whose Bags and didDinish properties follow the
            // view model's bag list and FinishedWithBags.
            this.CreateBinding(this.finishedListener)
                .For(listener => listener.Bags)
                .To((PaymentTowerViewModel vm) => vm.bagsManager.bagsModelInspector.Bags)
                .Apply();
            this.CreateBinding(this.finishedListener)
                .For(listener => listener.didDinish)
                .To((PaymentTowerViewModel vm) => vm.FinishedWithBags)
                .Apply();
            
            // Keeps the displayed total in step with the view model's Price.
            this.CreateBinding(this.totalPrice).For(tv => tv.Money).To((PaymentTowerViewModel vm) => vm.Price).Apply();

            // Gives the bags view the same bags manager instance the view model uses.
            this.setBagsManager();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Setup in OnResume and removal in OnPause keep scanning active only while the
            // activity is in the foreground.
            this.initializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();
            this.DeInitializeScanner();
        }

        private void setProgressAnimation()
        {
            this.progressAnimationWebView = this.FindViewById<WebView>(Resource.Id.progress_animation_web_view);
            this.needAnimations = this.shouldPerformAnimation();
            if(this.needAnimations)
            {
                this.progressAnimationWebView.Settings.LoadWithOverviewMode = true;
                this.progressAnimationWebView.Settings.UseWideViewPort     = true;
                this.progressAnimationWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                this.progressAnimationWebView.Settings.BuiltInZoomControls = false;
                this.progressAnimationWebView.SetScrollContainer(false);
                this.progressAnimationWebView.HorizontalScrollBarEnabled = false;
                this.progressAnimationWebView.VerticalScrollBarEnabled   = false;
                // Loads a local HTML asset; the settings above fit it to the view width and turn
                // off zoom and scrolling, so it behaves as a static animation.
                this.progressAnimationWebView.LoadUrl("file:///android_asset/verify_cart.html");
            }
        }

        private void setCashierBarcode()
        {
            // Hides the progress animation once the payment barcode replaces it.
            this.progressAnimationWebView.Visibility = ViewStates.Invisible;

            var paymentBarcodeGenerator = SmartResolver.GetInstance<IPaymentBarcodeGenerator>();
            var barcodeImage            = paymentBarcodeGenerator.GenerateBarcode();

            var containerLayout = this.FindViewById<ConstraintLayout>(Resource.Id.paymentTowerBarcodeContainer);
            var imageView       = this.FindViewById<ImageView>(Resource.Id.cashierPaymentBarcodeImage);

            // A square barcode gets a 1:1 ratio on its container; otherwise the layout's own ratio
            // is kept.
            if (paymentBarcodeGenerator.isSquare())
            {
                var containerLayoutParams = containerLayout.LayoutParameters as ConstraintLayout.LayoutParams;
                containerLayoutParams.DimensionRatio = "1:1";
                containerLayout.LayoutParameters = containerLayoutParams;
            }
            imageView.SetImageBitmap(barcodeImage);

            // A null barcode text is shown as an empty string.
            this.FindViewById<TextView>(Resource.Id.cashierPaymentOrderIdTextView).Text = paymentBarcodeGenerator.GetBarcodeToShow()??"";
        }

        private void initializeScanner()
        {
            // The scan area is looked up again on each resume and passed to the manager together
            // with the payment tower barcode types.
            this.scannerLayout = this.FindViewById<RelativeLayout>(Resource.Id.paymentTowerScanArea);
            var barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>();

            this.scannerManager.Initialize(barcodeTypes.getPaymentTower(), this.scannerLayout, false);
            // Each scan pauses the scanner before the view model is notified, so scanning stops
            // while the result is handled; closing the drawer or FinishedChoosingBags resumes it.
            this.scannerManager.AttachOnScannedEvent( (sender, parameters) => {
                this.scannerManager.Pause();
                this.ViewModel.didScanBarcode(sender, parameters);
            });
        }

        private void DeInitializeScanner()
        {
            // The scanner is removed on pause; the next OnResume initializes it again and attaches
            // a fresh scan handler.
            this.scannerManager.Remove();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_payment_tower;
        }

        public 
        override void OnDrawerOpened(Android.Views.View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            // Scanning pauses while the menu drawer covers the screen and resumes when the drawer
            // closes.
            this.scannerManager?.Pause();
        }

        public
        override void OnDrawerClosed(Android.Views.View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            this.scannerManager?.Resume(false);
        }

        private 
        void setBagsManager()
        {
            this.bagsLayout.bagsManager = this.ViewModel.bagsManager;
        }

        public 
        void bagsViewBindHandler()
        {
            // If the bags view should show, scanning pauses and the view is brought in; otherwise
            // it is hidden and the cashier barcode appears without a bag step.
            if(this.bagsLayout.shouldShowBagsView())
            {
                this.scannerManager.Pause();
                this.bagsLayout.handleView(this.needAnimations);
                this.animateBagsView();
            }
            else
            {
                if(this.bagsLayout != null)
                {
                    this.bagsLayout.Visibility = ViewStates.Gone;
                }
                this.setCashierBarcode();
            }
        }

        private
        async void animateBagsView()
        {
            if (this.bagsLayout != null)
            {
                // With animations the bags view starts one screen width to the right and later
                // slides to 0; without them it starts at 0.
                int x = this.needAnimations ? this.screenWidthInPixel : 0;
                this.bagsLayout.TranslationX = x;
                this.bagsLayout.Visibility   = ViewStates.Visible;

                // The half-second wait runs on a worker thread, and every view change is posted
                // back with RunOnUiThread because views may only be touched on the UI thread.
                await Task.Run(() => {
                    System.Threading.Thread.Sleep(500);
                    // 2- animate with delay mode
                    if(this.needAnimations)
                    {
                        this.RunOnUiThread(() => {
                            // Bags slide and fade in over 900 ms while checkout fades out over 400
                            // ms, so checkout is gone before the bags finish arriving.
                            this.bagsLayout.Animate()
                                           .SetDuration(900)
                                           .TranslationX(0)
                                           .Alpha(1)
                                           .Start();
        
                            this.checkoutLayout.Animate()
                                               .SetDuration(400)
                                               .Alpha(0)
                                               .Start();
                        });
                    }
                    else
                    {
                        this.RunOnUiThread(() => {
                            // Without animations the swap is immediate, and Gone removes checkout
                            // from the layout.
                            this.bagsLayout.Alpha      = 1;
                            this.bagsLayout.Visibility = ViewStates.Visible;
                            this.checkoutLayout.Visibility = ViewStates.Gone;
                        });
                    }
                });
            }
        }
        
        public
        bool didChooseBags()
        {
            // Reports whether bags were already chosen, as recorded by SetDidChooseBags in
            // FinishedChoosingBags.
            return this.ViewModel.bagsManager.DidChooseBags();
        }

        public 
        void FinishedChoosingBags()
        {
            // The barcode is shown in every case; the layout swap and the state change below
            // happen only when the bags view exists and bags are enabled.
            this.setCashierBarcode();

            if(this.bagsLayout != null && SmartResolver.GetInstance<IConfigurationFlag>().HasBags())
            {
                if(this.needAnimations)
                {
                    // Reverses animateBagsView: checkout fades in over 600 ms while bags slide one
                    // screen width left and fade out over 900 ms.
                    this.checkoutLayout.Animate()
                                       .SetDuration(600)
                                       .Alpha(1)
                                       .Start();
    
                    this.bagsLayout.Animate()
                                   .SetDuration(900)
                                   .TranslationX(-this.screenWidthInPixel)
                                   .Alpha(0)
                                   .Start();
                }
                else
                {
                    this.checkoutLayout.Visibility = ViewStates.Visible;
                    this.bagsLayout.Visibility     = ViewStates.Gone;
                }
                
                // Marks bags as chosen so didChooseBags returns true, then resumes the scanner
                // that bagsViewBindHandler paused.
                this.ViewModel.bagsManager.SetDidChooseBags(true);
                this.scannerManager.Resume(false);
            }
        }

        protected 
        virtual bool shouldPerformAnimation()
        {
            // Being protected virtual, a subclass can override whether transitions animate instead
            // of using the view model attribute.
            return this.ViewModel.GetUnmutableAttributes().useAnimations;
        }

        private
        int getScreenWidthInPixel()
        {
            // Reads the default display's width in pixels, stores it in screenWidthInPixel for the
            // slide offsets, and returns it.
            Display     display = this.WindowManager.DefaultDisplay;
            DisplayMetrics outMetrics = new DisplayMetrics();
            display.GetMetrics(outMetrics);

            this.screenWidthInPixel  = outMetrics.WidthPixels;

            return this.screenWidthInPixel;
        }

        public
        void OnHeaderMenuPressed(ViewStates? state = null)
        {
            this.openMenu();
        }

        /// <summary>
        /// Back does nothing on this screen; the header shows a Menu-type button in that place (see
        /// GetBackButtonViewType).
        /// </summary>
        public
        void OnHeaderBackPressed()
        {
        }

        public
        void OnHeaderTitlePressed()
        {
        }

        public
        void BindViews(TextView titleLabel)
        {
        }

        public
        bool ShouldShowSeparators()
        {
            return false;
        }

        public
        HeaderViewType GetBackButtonViewType()
        {
            return HeaderViewType.Menu;
        }

        public
        HeaderViewTitleType GetTitleType()
        {return HeaderViewTitleType.Label;}

        public
        string GetBackControlResource()
        {
            // No back resource is needed because the button type is Menu.
            return "";
        }

        public
        string GetMenuControlResource()
        {
            return Resource.Drawable.main_menu.ToString();
        }

        public
        GravityFlags GetTitleGravity()
        {
            return GravityFlags.Center;
        }

        public
        void BindViews(SmartCurrencyTextView currencyTitle)
        {
            // Binds the given currency view to Price, the same source used by totalPrice.
            this.CreateBinding(currencyTitle).For(v => v.Money).To((PaymentTowerViewModel vm) => vm.Price).Apply();
        }
    }
}
