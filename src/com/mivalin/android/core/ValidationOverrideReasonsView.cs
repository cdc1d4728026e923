/*
 * Activity where the user picks a reason to override a validation, shown together with the order
 * id. OnCreate finds the static views, sets localized texts and fonts, and registers the activity
 * as the header's delegates. LoadView then builds the adapter and recycler, binds the view model's
 * reasons and selection state, and wires the buttons. Row taps, Cancel, Next and the system back
 * key all go to the view model, which owns the reasons list and the selected flag; the activity
 * only reflects that state.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Locked to portrait, so rotating the device does not recreate the activity.
    /// </summary>
    [Activity(Label = "ValidationOverrideReasonsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ValidationOverrideReasonsView : BaseView<ValidationOverrideReasonsViewModel>, HeaderControlDelegate, HeaderViewDelegate
    {
        private TextView orderIdTextView;
        private TextView secondaryTitleTextView;
        private Button cancelBtn;
        private Button nextBtn;
        private ValidationOverrideReasonsRecycler overrideReasonsRecycler;
        /// <summary>
        /// Created in LoadView. The userSelectedReason setter uses it, so that binding is applied
        /// only after the adapter exists.
        /// </summary>
        private ValidationOverrideReasonsRecyclerViewAdapter reasonsListAdapter;
        private HeaderView topHeader;

        private bool _userSelectedReason;
        /// <summary>
        /// Bound to the view model's UserSelectedReason. Each change refreshes the list through the
        /// adapter and switches Next between its active and grey backgrounds; only the background
        /// changes, and the click listener stays attached.
        /// </summary>
        public bool userSelectedReason
        {
            get { return _userSelectedReason; }
            set
            {
                _userSelectedReason = value;
                this.reasonsListAdapter.userSelectedReason = value;
                if (value)
                    nextBtn.SetBackgroundResource(Resource.Drawable.validation_override_clickable_next_btn);
                else
                    nextBtn.SetBackgroundResource(Resource.Drawable.validation_override_grey_next_btn);
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.validation_override_reasons_view);

            orderIdTextView = FindViewById<TextView>(Resource.Id.overrideOrderIdTextView);
            // Fetched as SmartScalableTextView, so the layout must hold that type at this id.
            secondaryTitleTextView = FindViewById<SmartScalableTextView>(Resource.Id.ValidationOverrideReasonsTextView);
            cancelBtn = FindViewById<Button>(Resource.Id.overrideCancelBtn);
            nextBtn = FindViewById<Button>(Resource.Id.overrideNextBtn);
            topHeader = FindViewById<HeaderView>(Resource.Id.topHeader);

            nextBtn.Text = LanguageUtils.LocalizedString("next");
            cancelBtn.Text = LanguageUtils.LocalizedString("cancel");
            FontsManager.Instance.overrideFonts(new List<View>()
            {
                nextBtn,
                cancelBtn
            });

            secondaryTitleTextView.Text = LanguageUtils.LocalizedString("validationOverrideReasonsSubTitle");

            // Setting both delegates lets the header ask this activity for its title, back control
            // and layout choices, implemented below.
            topHeader.controlDelegate = this;
            topHeader.viewDelegate = this;
        }

        /// <summary>
        /// Builds the list here because it needs the view model for the order id and for row
        /// clicks.
        /// </summary>
        protected override void LoadView()
        {
            base.LoadView();

            orderIdTextView.Text = ViewModel.OrderId;

            IClickListener clickListener = new RecyclerClickListener(this.onRowClicked);

            this.reasonsListAdapter = new ValidationOverrideReasonsRecyclerViewAdapter(clickListener);

            overrideReasonsRecycler = FindViewById<ValidationOverrideReasonsRecycler>(Resource.Id.reasonsRecyclerView);
            overrideReasonsRecycler.SetLayoutManager(new LinearLayoutManager(this, (int)Orientation.Vertical, false));
            // The adapter must already exist at this point, because the recycler casts and keeps
            // it so it can pass measured heights in.
            overrideReasonsRecycler.SetAdapter(this.reasonsListAdapter);

            // Binding after SetAdapter means the first reasons value reaches an adapter that is
            // already attached.
            bindViews();

            setButtons();
        }

        /// <summary>
        /// The base method is not called, so the back key does not finish the activity by itself;
        /// the view model's GoBack decides what happens.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.GoBack();
        }

        void bindViews()
        {
            // Each new Reasons list replaces the adapter's list, which recomputes the row height
            // and refreshes the rows.
            CreateBinding(this.reasonsListAdapter)
                .For(adapter => adapter.reasons)
                .To((ValidationOverrideReasonsViewModel vm) => vm.reasonsModelInspector.Reasons)
                .Apply();

            CreateBinding(this)
                .For(v => v.userSelectedReason)
                .To((ValidationOverrideReasonsViewModel vm) => vm.reasonsModelInspector.UserSelectedReason)
                .Apply();
        }

        private void setButtons()
        {
            cancelBtn.SetOnClickListener(new OnClickListener(() =>
            {
                CancelButtonClicked();
            }));
            nextBtn.SetOnClickListener(new OnClickListener(() =>
            {
                NextButtonClicked();
            }));
        }

        void CancelButtonClicked()
        {
            // Cancel behaves exactly like the system back key.
            OnBackPressed();
        }

        void NextButtonClicked()
        {
            ViewModel.GoNext();
        }

        /// <summary>
        /// The row view is ignored and only the position reaches the view model. Row colors change
        /// when the bound view-model state changes.
        /// </summary>
        void onRowClicked(View v, int position) 
        {
            ViewModel.OnRowClicked(position);
        }

        /// <summary>
        /// Called by the header to fill its title with the localized screen title and the app font.
        /// </summary>
        public void BindViews(TextView titleLabel)
        {
            titleLabel.Text = LanguageUtils.LocalizedString("validationOverrideReasonsTitle");
            FontsManager.Instance.overrideFont(titleLabel);
        }

        /// <summary>
        /// Taps on the header's back, menu and title do nothing on this screen.
        /// </summary>
        public void OnHeaderBackPressed() { }

        public void OnHeaderMenuPressed(ViewStates? state = null) { }

        public void OnHeaderTitlePressed() { }

        public HeaderViewType GetBackButtonViewType()
        {
            return HeaderViewType.DrawableButton;
        }

        /// <summary>
        /// No resource name is given for the back or menu controls.
        /// </summary>
        public string GetBackControlResource()
        {
            return null;
        }

        public string GetMenuControlResource()
        {
            return null;
        }

        public GravityFlags GetTitleGravity()
        {
            return GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;
        }

        public bool ShouldShowSeparators()
        {
            return false;
        }

        public HeaderViewTitleType GetTitleType()
        {
            return HeaderViewTitleType.DynamicText;
        }

        /// <summary>
        /// The currency-title overload is empty, so this screen sets no currency title.
        /// </summary>
        public void BindViews(SmartCurrencyTextView currencyTitle) { }
    }
}
