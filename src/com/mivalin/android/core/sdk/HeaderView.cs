/*
 * Provides a header bar, built on RelativeLayout, with back, title and menu slots that are set up
 * from two delegates. Each time the view is attached, init inflates header_layout once and finds
 * the child views again. It then reads the appearance (back and menu resources, separators, title
 * type and gravity) from viewDelegate, and hands the title view and the slot clicks to
 * controlDelegate through a SafeClickImposer. Detaching disposes the imposer. The public Refresh
 * methods reapply parts of the appearance later, and they do nothing until the delegate and the
 * views exist.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using Exception = System.Exception;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Header bar with back, title and menu slots. Views are bound on every attach, so delegates
    /// must be set before the view is attached to a window.
    /// </summary>
    public class HeaderView : Android.Widget.RelativeLayout
    {
        private ConstraintLayout container;

        private ConstraintLayout menuLayout;
        private ImageView menuImage;
        private View menuSeparator;

        private ConstraintLayout backLayout;
        private ImageView backImage;
        private SmartScalableTextView backText;
        private View backSeparator;

        private ConstraintLayout titleLayout;
        private SmartScalableTextView textTitle;
        private SmartCurrencyTextView currencyTitle;

        /// <summary>
        /// Shared by the three slot click bindings. init creates it on the first attach and keeps
        /// the existing instance after that.
        /// </summary>
        private SafeClickImposer safeClickImposer;

        /// <summary>
        /// Supplies the appearance. It is read on attach and again by each Refresh method; when it
        /// is null, those steps are skipped.
        /// </summary>
        public HeaderViewDelegate viewDelegate { get; set; }
        /// <summary>
        /// Receives the title binding and the slot clicks. It must be non-null when the view is
        /// attached, because setupControlDelegate dereferences it without a check.
        /// </summary>
        public HeaderControlDelegate controlDelegate { get; set; }

        /// <summary>
        /// Cached from viewDelegate in setupViewDelegate, and read afterwards by
        /// setupControlDelegate to choose which title view to bind.
        /// </summary>
        private HeaderViewTitleType titleType;

        public HeaderView(Context context) : base(context)
        {
        }

        public HeaderView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HeaderView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public HeaderView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses when it wraps an existing Java instance of this
        /// view.
        /// </summary>
        protected HeaderView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Runs on every attach, so delegates assigned after the first attach take effect on
            // the next attach.
            init();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            deinit();
        }

        private void init()
        {
            // Attaches the layout to this view once; later re-attaches reuse the inflated copy.
            if(this.menuLayout == null)
            {
                this.container = LayoutInflater.From(this.Context).Inflate(Resource.Layout.header_layout, this, true) as ConstraintLayout;
            }

            // The lookups repeat on every attach, so the fields always point at the current
            // children.
            this.menuLayout = this.FindViewById<ConstraintLayout>(Resource.Id.menuLayout);
            this.menuImage = this.FindViewById<ImageView>(Resource.Id.headerMenuImage);
            this.menuSeparator = this.FindViewById(Resource.Id.headerMenuSeparator);

            this.backLayout = this.FindViewById<ConstraintLayout>(Resource.Id.backLayout);
            this.backImage = this.FindViewById<ImageView>(Resource.Id.headerBackImage);
            this.backText = this.FindViewById<SmartScalableTextView>(Resource.Id.headerBackText);
            this.backSeparator = this.FindViewById(Resource.Id.headerBackSeparator);

            this.titleLayout = this.FindViewById<ConstraintLayout>(Resource.Id.totalLayout);
            this.textTitle = this.FindViewById<SmartScalableTextView>(Resource.Id.titleTextView);
            this.currencyTitle = this.FindViewById<SmartCurrencyTextView>(Resource.Id.titleCurrencyView);

            safeClickImposer = safeClickImposer ?? new SafeClickImposer();

            // Order matters: setupControlDelegate depends on the titleType that setupViewDelegate
            // stores.
            setupViewDelegate();
            setupControlDelegate();
        }

        private void deinit()
        {
            // Releases the click bindings made in setupControlDelegate.
            safeClickImposer?.Dispose();
        }

        private void setupViewDelegate()
        {
            if(this.viewDelegate == null)
            {
                return;
            }

            // Read first, because the switch below and the later setupControlDelegate both depend
            // on it.
            this.titleType = this.viewDelegate.GetTitleType();

            RefreshBackButton();
            RefreshMenuButton();
            RefreshSeparators();

            switch(titleType)
            {
                case HeaderViewTitleType.Currency:
                    {
                        this.currencyTitle.Visibility = ViewStates.Visible;
                        this.textTitle.Visibility = ViewStates.Gone;
                        break;
                    }
                case HeaderViewTitleType.Text:
                    {
                        this.currencyTitle.Visibility = ViewStates.Gone;
                        this.textTitle.Visibility = ViewStates.Visible;
                        break;
                    }
                case HeaderViewTitleType.None:
                    {
                        this.currencyTitle.Visibility = ViewStates.Gone;
                        this.textTitle.Visibility = ViewStates.Gone;
                        break;
                    }
            }

            // Gravity is set on both title views, hidden or not, and is skipped only when there is
            // no title.
            if(titleType != HeaderViewTitleType.None)
            {
                var gravity = this.viewDelegate.GetTitleGravity();
                this.currencyTitle.Gravity = gravity;
                this.textTitle.Gravity = gravity;
            }
        }

        /// <summary>
        /// Binds only the visible title view. The three click handlers are attached even for a None
        /// title, and each click goes through the imposer rather than directly to the delegate.
        /// </summary>
        private void setupControlDelegate()
        {
            if(this.titleType == HeaderViewTitleType.Text)
            {
                this.controlDelegate.BindViews(textTitle);
            }
            else if (this.titleType == HeaderViewTitleType.Currency)
            {
                this.controlDelegate.BindViews(currencyTitle);
            }

            this.safeClickImposer.Impose(this.backLayout, this.controlDelegate.OnHeaderBackPressed);
            // The menu callback takes an argument; header taps always pass null.
            this.safeClickImposer.Impose(this.menuLayout, () => this.controlDelegate.OnHeaderMenuPressed(null));
            this.safeClickImposer.Impose(this.titleLayout, this.controlDelegate.OnHeaderTitlePressed);
        }

        /// <summary>
        /// A null resource hides the back slot. For IMAGE the resource is a drawable name, and
        /// otherwise it is a localization key shown as text.
        /// </summary>
        public void RefreshBackButton()
        {
            if(this.viewDelegate == null || this.backLayout == null)
            {
                return;
            }

            var backControlResource = this.viewDelegate.GetBackControlResource();
            if(backControlResource == null)
            {
                this.backLayout.Visibility = ViewStates.Gone;
                return;
            }
            this.backLayout.Visibility = ViewStates.Visible;

            if(this.viewDelegate.GetBackButtonViewType() == HeaderViewType.IMAGE)
            {
                this.backText.Visibility = ViewStates.Gone;
                this.backImage.Visibility = ViewStates.Visible;

                // Android resource names are lowercase, so a name such as "Back_Arrow" is looked
                // up as drawable "back_arrow" in the app's package.
                int resourceId = this.Resources.GetIdentifier(backControlResource.ToLower(), "drawable", Context.PackageName);
                this.backImage.SetImageResource(resourceId);
            }
            else
            {
                this.backImage.Visibility = ViewStates.Gone;
                this.backText.Visibility = ViewStates.Visible;

                this.backText.Text = Shared.LanguageUtils.LocalizedString(backControlResource);
            }
        }

        /// <summary>
        /// A null menu resource hides the slot. Otherwise the drawable is set, the image gets the
        /// given dp margins and the slot gets the given dp width, all converted through
        /// DpiToPixelConverter.
        /// </summary>
        public void RefreshMenuButton(int menuViewWidthDp = 60, 
            int horizontalMarginDp = 15, 
            int verticalMarginDp = 18)
        {
            if(this.viewDelegate == null || this.menuLayout == null)
            {
                return;
            }


            var menuControlResource = this.viewDelegate.GetMenuControlResource();
            if(menuControlResource == null)
            {
                this.menuLayout.Visibility = ViewStates.Gone;
                return;
            }
            this.menuLayout.Visibility = ViewStates.Visible;
            
            int resourceId = this.Resources.GetIdentifier(menuControlResource.ToLower(), "drawable", Context.PackageName);
            this.menuImage.SetImageResource(resourceId);

            // Set the padding of the button (default 15dp horizontally and 18dp vertically)
            var menuButtonParams =  this.menuImage.LayoutParameters as ViewGroup.MarginLayoutParams;

            int horizontalMargin = DpiToPixelConverter.Convert(horizontalMarginDp);
            int verticalMargin = DpiToPixelConverter.Convert(verticalMarginDp);

            menuButtonParams.SetMargins(horizontalMargin, verticalMargin, horizontalMargin, verticalMargin);
            // Reassigning the params object asks the view to lay itself out again with the new
            // margins.
            this.menuImage.LayoutParameters = menuButtonParams;

            // Set the width of the button (default 60dp)
            var menuSlotParams = this.menuLayout.LayoutParameters;
            menuSlotParams.Width = DpiToPixelConverter.Convert(menuViewWidthDp);
            this.menuLayout.LayoutParameters = menuSlotParams;

        }

        /// <summary>
        /// One delegate flag controls both separators. The guard checks only backSeparator, and
        /// both are found in the same init pass.
        /// </summary>
        public void RefreshSeparators()
        {
            if (this.viewDelegate == null || this.backSeparator == null)
            {
                return;
            }

            var visibility = this.viewDelegate.ShouldShowSeparators() ? ViewStates.Visible : ViewStates.Gone;

            this.backSeparator.Visibility = visibility;
            this.menuSeparator.Visibility = visibility;
        }
    }
}
