/*
 * Shows the closing screen of the payment tower flow. On creation it wires the header to itself
 * and fills a title from the view model. Once the view loads it may schedule a rating popup,
 * delayed twelve seconds on a background task and then posted back to the UI thread. A
 * cancellation token source lets a later call cancel a pending popup before scheduling a new one.
 * Header back presses go to the view model for navigation, and the menu button opens the menu.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core;
using com.mivalin.android.core.sdk;
using com.mivalin.payment.PaymentTower.core;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.payment.PaymentTower
{
    [Activity(Label = "PaymentTowerFinishView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PaymentTowerFinishView : MenuableActivity<PaymentTowerFinishViewModel>, HeaderViewDelegate, HeaderControlDelegate
    {
        private HeaderView                    headerView;
        private SmartScalableTextView         title;
        private CancellationTokenSource       ratingCancellationTokenSource;
        

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The header must be found before its delegates are set; both delegates point at this
            // activity, which supplies the header's configuration and handles its button presses.
            this.headerView = this.FindViewById<HeaderView>(Resource.Id.topHeader);
            this.headerView.controlDelegate = this;
            this.headerView.viewDelegate    = this;

            this.title = this.FindViewById<SmartScalableTextView>(Resource.Id.paymentTowerFinishTextView);
            // The title text comes from the view model rather than from a fixed resource string.
            this.title.Text = this.ViewModel.getFinishTitle();
            FontsManager.Instance.overrideFont(this.title, true);
        }

        protected override void LoadView()
        {
            base.LoadView();
            this.handleShowRatingPopup();
        }

        protected
        override int getContentView()
        {
            return Resource.Layout.view_payment_tower_finish;
        }

        private void handleShowRatingPopup()
        {
            // Cancelling any earlier token first means a repeat call replaces a pending popup
            // rather than adding a second one.
            this.ratingCancellationTokenSource?.Cancel();

            if (this.ViewModel.shoudShowRatePopup())
            {
                this.ratingCancellationTokenSource = new CancellationTokenSource();
                // The continuation runs off the UI thread once the delay ends or is cancelled; a
                // cancelled delay yields a canceled task, which is checked below.
                Task.Delay(TimeSpan.FromSeconds(12), this.ratingCancellationTokenSource.Token).ContinueWith(t =>
                {
                    if (t.IsCanceled)
                    {
                        return;
                    }

                    // The popup must be shown on the UI thread; the rating and comment the user
                    // picks are passed on to the view model.
                    this.RunOnUiThread(() => SmartPopup.Instance.ShowRate(false, (rating, comment) => this.ViewModel.AddRatingXp(rating, comment)));

                });
            }
        }

        public
        bool ShouldShowSeparators()
        {
            return false;
        }

        public
        HeaderViewType GetBackButtonViewType()
        {
            return HeaderViewType.Back;
        }

        public
        HeaderViewTitleType GetTitleType()
        { return HeaderViewTitleType.Icon; }

        public
        string GetBackControlResource()
        {
            return "back";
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
        void OnHeaderMenuPressed(ViewStates? state = null)
        {
            this.openMenu();
        }

        public
        void OnHeaderBackPressed()
        {
            // Back navigation is left to the view model instead of finishing the activity here.
            this.ViewModel.navigateBack();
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
        void BindViews(SmartCurrencyTextView currencyTitle)
        {
        }
    }
}
