/*
 * Shows the payment barcode for the current order and, when bags apply, a bag-selection panel that
 * comes before the checkout view. OnCreate finds both layouts and shows the barcode at once for
 * pending, validated or paid orders. LoadView binds the view model's bag list and finished flag to
 * a listener that is given this activity as its delegate, and it shares the bags manager with the
 * panel. bagsViewBindHandler either brings in the bags panel or goes straight to the barcode.
 * FinishedChoosingBags swaps the panels back, records the choice and may schedule a rating popup,
 * whose timer is cancelled when it is rescheduled and on pause.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Widget;
using Android.Views;
using com.mivalin.android.core;
using com.mivalin.android.core.sdk;
using com.mivalin.payment.cashier.pendingOrder.core;
using MvvmCross.Binding.BindingContext;
using Shared;
using Toast = Android.Widget.Toast;

namespace com.mivalin.android.payment.cashier.pendingOrder
{
    [Activity(Label = "PosPaymentView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class PosPaymentView : PosPaymentViewBase<PosPaymentViewModel>, IFinishedWithBagsDelegate
    {
        /// <summary>
        /// Container for the barcode and checkout text; it is faded and hidden against bagsLayout.
        /// </summary>
        ConstraintLayout checkoutLayout;
        public BagsView bagsLayout;
        /// <summary>
        /// Time of the last back press that showed the toast; it starts at DateTime.MinValue, so
        /// the first press never counts as a double press.
        /// </summary>
        private DateTime lastPressTime;
        private const long doublePressInterval_ms = 1500;
        /// <summary>
        /// Pending 12-second rating-popup delay; it is cancelled before each new schedule and in
        /// OnPause.
        /// </summary>
        private CancellationTokenSource ratingCancellationTokenSource;
        private FinishedWithBagsListener finishedListener;
        /// <summary>
        /// Set only by getScreenWidthInPixel, which runs only when animations are enabled;
        /// otherwise it stays 0 and FinishedChoosingBags slides the panel by 0, so the panel just
        /// fades.
        /// </summary>
        private int screenWidthInPixel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.checkoutLayout = base.FindViewById<ConstraintLayout>(Resource.Id.CheckoutRelativeLayout);
            this.bagsLayout = base.FindViewById<BagsView>(Resource.Id.bagsLayout);
            this.finishedListener = new FinishedWithBagsListener(this);

            // Starts with checkout opaque and bags transparent, so the later alpha animations run
            // from these values.
            if(this.bagsLayout != null){
                this.checkoutLayout.Alpha = 1;
                this.bagsLayout.Alpha = 0;
            }

            // Cleared until handleCheckoutView writes the barcode text.
            base.FindViewById<TextView>(Resource.Id.orderIdTv).Text = "";

            SmartOrder order = base.ViewModel.GetSmartOrder();
            // These statuses show the barcode straight away; other orders wait for
            // bagsViewBindHandler or FinishedChoosingBags.
            if (order.status == OrderStatus.Pending || order.status == OrderStatus.Validated || order.status == OrderStatus.Paid)
            {
                handleCheckoutView();
            }
            this.setApproveImageColor();
            FontsManager.Instance.overrideFonts(new List<Android.Views.View>(){
                FindViewById<TextView>(Resource.Id.checkoutTitleTextView),
                FindViewById<TextView>(Resource.Id.checkoutSubtitleTextView)
            });
        }

        protected override void LoadView()
        {
            base.LoadView();
            this.SetBarcodeCallback();
            // Binds the view model's bag list and FinishedWithBags flag onto the listener's
            // properties, so changes reach this activity through the listener.
            this.CreateBinding(this.finishedListener)
            .For(listener => listener.Bags)
                .To<PosPaymentViewModel>(vm => vm.bagsManager.bagsModelInspector.Bags)
                .Apply();
            this.CreateBinding(this.finishedListener)
            .For(listener => listener.didDinish)
                .To<PosPaymentViewModel>(vm => vm.FinishedWithBags)
                .Apply();
            // The bags panel and the view model use the same manager object, so a selection made
            // in the panel is what DidChooseBags reports.
            this.setBagsManager();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_pos_payment;
        }

        protected override int getAnimationWebViewResId()
        {
            return Resource.Id.progress_animation_web_view;
        }

        protected override int getTitleTextViewResId()
        {
            return Resource.Id.titleTextView;
        }

        protected override int getMenuSeparatorViewResId()
        {
            return Resource.Id.separatorMenu;
        }

        protected override int getBackSeparatorViewResId()
        {
            return Resource.Id.separatorBack;
        }

        protected override int getBackContainerViewResId()
        {
            return Resource.Id.backLayout;
        }

        protected override int getBackTextViewResId()
        {
            return Resource.Id.doneTextView;
        }

        protected override void overrideFonts()
        {
            base.overrideFonts(false);
        }

        private void setApproveImageColor()
        {
            ImageView checkImageView = FindViewById<ImageView>(Resource.Id.imageView1);
            int color = Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.topnav);
            Android.Graphics.Color newColor = new Android.Graphics.Color(color);
            checkImageView.SetColorFilter(newColor, Android.Graphics.PorterDuff.Mode.SrcAtop);
        }

        private void setBagsManager()
        {
            this.bagsLayout.bagsManager = this.ViewModel.bagsManager;
        }

        public void bagsViewBindHandler()
        {
            if (this.bagsLayout.shouldShowBagsView())
            {
                // The panel fills its content first; animateBagsView then slides it in over the
                // checkout layout.
                this.bagsLayout.handleView(this.needAnimations);
                this.animateBagsView();
            }
            else
            {
                if(this.bagsLayout != null)
                {
                    bagsLayout.Visibility = ViewStates.Gone;
                }
                // No bag step is needed, so the barcode is shown directly.
                this.handleCheckoutView();
            }
        }

        public bool didChooseBags()
        {
            return this.ViewModel.bagsManager.DidChooseBags();
        }

        private async void animateBagsView()
        {
            if(this.bagsLayout != null)
            {
                // With animations the panel starts one screen width off to the right; on a
                // 1080-pixel display TranslationX is 1080 and is animated to 0 over 900 ms.
                var checkoutViewX = this.needAnimations ? this.getScreenWidthInPixel() : 0;
                this.bagsLayout.TranslationX = checkoutViewX;
                this.bagsLayout.Visibility = ViewStates.Visible;

                // Waits 500 ms on a worker thread; the view changes are sent back through
                // RunOnUiThread because views may only be changed on the UI thread.
                await Task.Run(() => {
                    Thread.Sleep(500);
                    if(this.needAnimations)
                    {
                        this.RunOnUiThread(()=>
                            {
                                this.bagsLayout.Animate().SetDuration(900).TranslationX(0).Alpha(1).Start();
                                this.checkoutLayout.Animate().SetDuration(400).Alpha(0).Start();
                            }
                        );
                    } else {
                        // Without animations the panels are swapped at once and the checkout
                        // layout is removed from the layout.
                        this.RunOnUiThread(()=>
                            {
                                this.bagsLayout.Alpha = 1;
                                this.bagsLayout.Visibility = ViewStates.Visible;
                                this.checkoutLayout.Visibility = ViewStates.Gone;
                            }
                        );
                    }
                });
            }   
        }

        public void FinishedChoosingBags()
        {
            // The barcode is built before the swap, so it is ready when the checkout layout fades
            // back in.
            this.handleCheckoutView();
            // The panel swap and the saved choice happen only when the bags feature flag is on.
            if(this.bagsLayout != null && SmartResolver.GetInstance<IConfigurationFlag>().HasBags()){
                if(this.needAnimations)
                {
                    this.checkoutLayout.Animate().SetDuration(600).Alpha(1).Start();
                    // Slides the panel left by the cached width (1080 gives -1080) while it fades
                    // out.
                    this.bagsLayout.Animate().SetDuration(900).TranslationX((float)-(this.screenWidthInPixel)).Alpha(0).Start();
                } else {
                    this.checkoutLayout.Visibility = ViewStates.Visible;
                    this.bagsLayout.Visibility = ViewStates.Gone;
                }
                // Saves the choice so didChooseBags returns true afterwards.
                this.ViewModel.bagsManager.SetDidChooseBags(true);
            }
            // The rating popup is considered whether or not bags were shown.
            this.handleShowRatingPopup();
        }
        protected override void handleCheckoutView()
        {
            // Builds the barcode through the resolved generator, puts it in the image, hides the
            // progress animation and shows the container and its text.
            IPaymentBarcodeGenerator paymentBarcodeGenerator = SmartResolver.GetInstance<IPaymentBarcodeGenerator>();
            Android.Graphics.Bitmap barcode = paymentBarcodeGenerator.GenerateBarcode();
            RelativeLayout layout = this.FindViewById<RelativeLayout>(Resource.Id.barcodeContainer);
            ImageView imageView = this.FindViewById<ImageView> (Resource.Id.qrCodeIv);

            if(paymentBarcodeGenerator.isSquare())
            {
                var l = layout.LayoutParameters as ConstraintLayout.LayoutParams;
                // A 1:1 ratio makes ConstraintLayout give the container the same height as its
                // width for square codes.
                l.DimensionRatio = "1:1";
                layout.LayoutParameters = l;
            }

            imageView.SetImageBitmap (barcode);

            this.progressAnimationWebView.Visibility = ViewStates.Invisible;
            layout.Visibility = ViewStates.Visible;
        
            // A null barcode text is shown as empty.
            this.FindViewById<TextView>(Resource.Id.orderIdTv).Text = paymentBarcodeGenerator.GetBarcodeToShow() ?? "";
        }

        private void handleShowRatingPopup()
        {
            // Cancels any earlier timer so at most one popup is pending.
            this.ratingCancellationTokenSource?.Cancel();
            if (this.ViewModel.shoudShowRatePopup())
            {
                ratingCancellationTokenSource = new CancellationTokenSource();
                // The continuation runs off the UI thread; a cancelled delay sets t.IsCanceled, so
                // the popup is skipped, and otherwise it is shown on the UI thread.
                Task.Delay(TimeSpan.FromSeconds(12), this.ratingCancellationTokenSource.Token).ContinueWith(t =>
                {
                    if (t.IsCanceled)
                    {
                        return;
                    }

                    this.RunOnUiThread(this.showRatePopup);
                });
            }
        }

        public override void OnBackPressed()
        {
            // Does nothing if a back navigation is already under way or the base class does not
            // accept this back press.
            if (base.backPressed || !base.onInterceptBackNavigation())
            {
                return;
            }

            SmartOrder order = base.ViewModel.GetSmartOrder();

            // With more than one payment option, back returns to the payment-options screen.
            if(order.store.paymentOptions != null && order.store.paymentOptions.Count > 1)
            {
                base.backPressed = true;
                SmartNavigator.Instance.Navigate<PaymentOptionsViewModel>(null);
                Finish();
                return;
            }

            // Admins whose order is neither pending nor paid go back to the main screen.
            if (base.ViewModel.GetUserLifecycleManager().IsAdmin() && order.status != OrderStatus.Pending && order.status != OrderStatus.Paid)
            {
                base.backPressed = true;
                SmartNavigator.Instance.Navigate<MainViewModel>(null);
                Finish();
                return;
            }

            DateTime currentTIme = DateTime.Now;
            // A second press within 1500 ms closes every activity in the task; presses 1200 ms
            // apart give 1200 <= 1500 and close the task.
            if ((currentTIme - lastPressTime).TotalMilliseconds <= doublePressInterval_ms)
            {
                base.backPressed = true;
                FinishAffinity();
            }

            Toast.MakeText(this, Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();
            // Each press restarts the double-press window.
            lastPressTime = currentTIme;
        }

        private int getScreenWidthInPixel()
        {
            // Reads the default display's pixel width and caches it for FinishedChoosingBags.
            Display display = WindowManager.DefaultDisplay;
            Android.Util.DisplayMetrics displayMetrics = new Android.Util.DisplayMetrics();
            display.GetMetrics(displayMetrics);

            this.screenWidthInPixel = displayMetrics.WidthPixels;
            return this.screenWidthInPixel;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stops a scheduled rating popup from appearing after the screen is left.
            this.ratingCancellationTokenSource?.Cancel();
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            // Bindings are cleared before the base teardown, so the listener stops receiving
            // view-model updates.
            this.ClearAllBindings();
            base.OnDestroy();
        }
    }
}
