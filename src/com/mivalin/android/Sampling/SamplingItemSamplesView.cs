/*
 * Screen that lists the weight samples taken for one inspected item and shows their count, average
 * and standard deviation in kilograms. From it the user can add samples, switch to edit mode and
 * delete the selected ones. OnCreate wires the add-sample view into the bottom layout, then the
 * header, the dots menu and the RecyclerView, and binds them with MvvmCross to
 * ViewModel.selectedModelInspector. The isEditMode binding pushes the flag into the adapter and
 * the header delegate and swaps the bottom layout for the delete button. Checkbox taps flip a
 * sample's selectedForDeletion and adjust the view model's deletion counter, which in turn sets
 * the delete button's opacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Shared;
using Android.Text;
using com.mivalin.Sampling.core;
using com.mivalin.android.core.sdk;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.Transitions;

namespace com.mivalin.android.Sampling
{
    [Activity(Label = "SamplingItemSamplesView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SamplingItemSamplesView : BaseView<SamplingItemSamplesViewModel>, HeaderControlDelegate, IAddSampleViewDelegate
    {
        private SamplingItemSamplesRecyclerAdapter samplingAdapter;

        private SamplingItemSamplesViewHeaderDelegate headerViewDelegate;
        private HeaderView headerView;
        private ListView menuList;
        private DotsMenuAdapter menuAdapter;
        private FrameLayout darkView;
        private SmartDescriptionedTextView weightTextView;
        private SmartDescriptionedTextView stdTextView;
        private Button deleteButton;
        private IAndroidAddSampleView addSampleView;
        private ViewGroup bottomLayout;

        private const int animationDuration = 300;
        private Transition fadeAnimationTransition;

        private bool _isEditMode = false;
        /// <summary>
        /// The adapter and header delegate are updated before RefreshBackButton, so the header
        /// reads the new "cancel" or "back" resource. The binding that drives this setter is
        /// created in setupRecyclerView, after every field used here has been assigned.
        /// </summary>
        public bool isEditMode { get => _isEditMode; set {

                _isEditMode = value;
                samplingAdapter.isEditMode = value;
                headerViewDelegate.isEditMode = value;

                if (value)
                {
                    this.bottomLayout.Visibility = ViewStates.Gone;
                    this.deleteButton.Visibility = ViewStates.Visible;
                    this.headerView.RefreshBackButton();
                }
                else 
                {
                    this.bottomLayout.Visibility = ViewStates.Visible;
                    this.deleteButton.Visibility = ViewStates.Gone;
                    this.headerView.RefreshBackButton();

                    // Leaving edit mode asks the view model to recover the samples that were
                    // marked for deletion.
                    this.ViewModel.recoverSamplesToDelete();
                }

                this.enableDeleteButton();
            } 
        }

        /// <summary>
        /// The getter reads the view model; the bound value is only forwarded to the adapter for
        /// outlier styling.
        /// </summary>
        public bool hasOutlier { get => this.ViewModel.selectedModelInspector.hasOutliers; set {

                this.samplingAdapter.hasOutlier = value;
            }
        }
        /// <summary>
        /// The bound value is not stored; the setter only refreshes the delete button, which reads
        /// the counter again through the getter.
        /// </summary>
        public int samplesForDeletion { get => this.ViewModel.samplesForDeletion; set {

                this.enableDeleteButton();
            } 
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.view_sampling_item_samples);

            // The add-sample view comes from the view model and is cast with as, so it must
            // implement IAndroidAddSampleView for the calls below.
            this.addSampleView = this.ViewModel.GetAddSampleView() as IAndroidAddSampleView;
            this.bottomLayout = FindViewById<ViewGroup>(Resource.Id.bottomLayout);
            this.addSampleView.Initialize(this, this.bottomLayout);
            this.addSampleView.viewDelegate = this;

            headerView = FindViewById<HeaderView>(Resource.Id.headerLayout);

            this.deleteButton = FindViewById<Button>(Resource.Id.deleteButton);

            // Delete taps go through safeClickImposer to deleteSamples.
            this.safeClickImposer.Impose(this.deleteButton, deleteSamples);

            headerView.controlDelegate = this;

            headerViewDelegate = new SamplingItemSamplesViewHeaderDelegate();
            this.headerView.viewDelegate = headerViewDelegate;

            var samplesTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.samplesTextView);
            this.weightTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.weightTextView);
            this.stdTextView = FindViewById<SmartDescriptionedTextView>(Resource.Id.stdTextView);

            // Both prefixes use the kilogram unit label, matching the kilogram weights shown in
            // the rows.
            var uom = UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kg);

            // Builds the prefix from the localized average label, then " (", the unit label and
            // "):".
            this.weightTextView.Prefix = LanguageUtils.LocalizedString("samplingChosenItemAvg") + " (" + LanguageUtils.LocalizedString(uom) + "):";
            this.stdTextView.Prefix = LanguageUtils.LocalizedString("samplingChosenItemSTD") + " (" + LanguageUtils.LocalizedString(uom) + "):";

            this.CreateBinding(samplesTextView).For(tv => tv.ValueText).To((SamplingItemSamplesViewModel vm) => vm.selectedModelInspector.NumberOfSamples).Apply();
            this.CreateBinding(this.weightTextView).For(tv => tv.ValueText).To((SamplingItemSamplesViewModel vm) => vm.selectedModelInspector.AverageWeightStr).Apply();
            this.CreateBinding(this.stdTextView).For(tv => tv.ValueText).To((SamplingItemSamplesViewModel vm) => vm.selectedModelInspector.StdStr).Apply();

            // Binding the activity's own samplesForDeletion property makes each change of the
            // view-model counter refresh the delete button.
            this.CreateBinding(this).For(v => v.samplesForDeletion).To<SamplingItemSamplesViewModel>(vm => vm.samplesForDeletion).Apply();

            this.setMenu();       
            this.setupRecyclerView();
        }

        protected override void OnResume() {

            base.OnResume();

            // The handler is added in OnResume and removed in OnPause, so it is attached at most
            // once while the screen is resumed.
            this.menuAdapter.RowClicked += this.dotsMenuRowClicked;
            this.addSampleView.OnAttachedToWindow();
        }

        protected override void OnPause()
        {
            base.OnPause();

            this.menuAdapter.RowClicked -= this.dotsMenuRowClicked;
            this.addSampleView.OnDetachedFromWindow();
        }

        public override void OnBackPressed()
        {
            // Once the view model has invoked the callback, backPressed is true and later presses
            // return at once.
            if (this.backPressed) return;

            ViewModel.onBackPressed(()=>{

                this.backPressed = true;
            });
        }

        private void setMenu()
        {
            this.menuList = FindViewById<ListView>(Resource.Id.dotsMenuListView);

            var currentMenuComponnents = this.ViewModel.menuComponnents; 
            // Appends the add-sample view's own entries to the menu components taken from the view
            // model.
            currentMenuComponnents.AddRange(this.addSampleView.GetMenuComponents());
            this.menuAdapter = new SamplingDotsMenuAdapter(currentMenuComponnents, this);
            this.menuAdapter.menuDelegate = this.addSampleView;
            this.menuList.OnItemClickListener = this.menuAdapter;
            this.menuList.Adapter = this.menuAdapter;

            // These labels only size the menu width; the reset-weight label is measured only when
            // that entry is present.
            var labels = new List<string>() { "dotsMenuEditList" };

            if (currentMenuComponnents.Contains(DotsMenuComponent.ResetWeight))
            {
                labels.Add("samplingScaleResetWeight");
            }

            var menuLayoutParams = this.menuList.LayoutParameters as ViewGroup.MarginLayoutParams;
            var menuWidth = SmartTextUtils.CalculateTextViewWidth(labels.ToArray(), Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemTextSize));
            var marginSize = Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemMargin);
            var iconWidth = Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemIconSize) + marginSize;
            // Width is the widest label text plus icon-and-margin, plus two more margins, plus 20
            // dp; for example, text 200 px, icon 48 px and margin 16 px give 200 + 64 + 32 px plus
            // the converted 20 dp.
            menuLayoutParams.Width = (int)menuWidth + iconWidth + (marginSize * 2) + DpiToPixelConverter.Convert(20);
            this.menuList.LayoutParameters = menuLayoutParams;

            this.darkView = FindViewById<FrameLayout>(Resource.Id.adminOrderDarkView);

            // A single Fade transition targets both the menu list and the dark overlay, so they
            // fade in and out together.
            this.fadeAnimationTransition = new Fade();
            this.fadeAnimationTransition.SetDuration(animationDuration);

            this.fadeAnimationTransition.AddTarget(menuList);
            this.fadeAnimationTransition.AddTarget(darkView);

            // Tapping the dark overlay forces the menu closed.
            var listener = new OnClickListener(()=>{

                this.OnHeaderMenuPressed(ViewStates.Gone);
            }
            );

            this.darkView.SetOnClickListener(listener);
        }

        private void dotsMenuRowClicked(object sender, DotsMenuComponent component)
        {
            // Closes the menu first; the add-sample view gets the component first, and the view
            // model handles it only when that call returns false.
            this.OnHeaderMenuPressed(ViewStates.Gone);

            if (!this.addSampleView.MenuComponentClicked(component)) {

                ViewModel.MenuComponentClicked(component);
            }
        }

        private void setupRecyclerView()
        {
            this.samplingAdapter = new SamplingItemSamplesRecyclerAdapter();
            this.samplingAdapter.checkboxSelected = this.adapterCheckboxSelected;

            var sampleRecyclerView = FindViewById<RecyclerView>(Resource.Id.samplesRecyclerView);
            sampleRecyclerView.SetAdapter(this.samplingAdapter);

            LinearLayoutManager verticalLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            sampleRecyclerView.SetLayoutManager(verticalLayoutManager);

            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(this, verticalLayoutManager.Orientation);
            sampleRecyclerView.AddItemDecoration(dividerItemDecoration);

            // Each new Samples value replaces the adapter's list and redraws every row.
            this.CreateBinding(this.samplingAdapter).For(ad => ad.samples).To((SamplingItemSamplesViewModel vm) => vm.selectedModelInspector.Samples).Apply();
            this.CreateBinding(this).For(ad => ad.isEditMode).To((SamplingItemSamplesViewModel vm) => vm.selectedModelInspector.isEditMode).Apply();
            this.CreateBinding(this).For(ad => ad.hasOutlier).To((SamplingItemSamplesViewModel vm) => vm.selectedModelInspector.hasOutliers).Apply();
        }

        private void adapterCheckboxSelected(Sample sample)
        {
            // Toggles the sample and moves the counter to match: +1 when now selected, -1 when
            // cleared, so selecting two and clearing one leaves 1.
            sample.selectedForDeletion = !sample.selectedForDeletion;

            this.ViewModel.samplesForDeletion += sample.selectedForDeletion ? 1 : -1;

            this.enableDeleteButton();
        }

        private void deleteSamples()
        {
            this.ViewModel.DeleteSamples();
        }
        
        private void enableDeleteButton()
        {
            // Only opacity changes: full when at least one sample is selected, half otherwise; the
            // button keeps its click handler either way.
            var isEnabled = this.samplesForDeletion > 0;

            var backgroundColor = new Color(ContextCompat.GetColor(this, Resource.Color.deleteItemButtonGradientEnd));
            var alpha = isEnabled ? 1.0f : 0.5f;

            this.deleteButton.SetBackgroundColor(backgroundColor);
            this.deleteButton.Alpha = alpha;
        }

        #region - IAddSampleViewDelegate -

        public void AddSample(string sample, Action errorAddingSampleCallback)
        {
            // The view model gets the error callback, and the keyboard is closed after the text is
            // handed over.
            this.ViewModel.AddSample(sample, errorAddingSampleCallback);
            this.CloseKeyboard();
        }

        public string ReformatWeight(string weight)
        {
            return this.ViewModel.reformatWeight(weight);
        }

        #endregion

        public void MenuUpdated(List<DotsMenuComponent> components)
        {
            // Redraws the menu rows from the list the adapter already holds.
            this.menuAdapter.NotifyDataSetChanged();
        }

        #region - HeaderControlDelegate -

        public void OnHeaderMenuPressed(ViewStates? state = null)
        {
            // The transition starts before the visibility change so that the change is animated.
            TransitionManager.BeginDelayedTransition((this.menuList.Parent as ViewGroup), this.fadeAnimationTransition);

            // A null state toggles the menu; a given state forces it, as the overlay and row
            // clicks do with Gone.
            var newState = state ?? (this.menuList.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible);

            this.menuList.Visibility = newState;
            this.darkView.Visibility = newState;

            this.CloseKeyboard();
        }

        public void OnHeaderBackPressed()
        {
            // In edit mode, back cancels editing by clearing the inspector's flag, which reaches
            // the isEditMode setter through the binding; otherwise it closes the keyboard and runs
            // the normal back handling.
            if (this.isEditMode)
            {
                this.ViewModel.selectedModelInspector.isEditMode = false;
            }
            else
            {
                this.CloseKeyboard();
                this.OnBackPressed();
            }
        }

        public void OnHeaderTitlePressed()
        {
        }

        public void BindViews(TextView titleLabel)
        {
            // The header title shows the inspected item's description.
            this.CreateBinding(titleLabel).For(v => v.Text).To((SamplingItemSamplesViewModel vm) => vm.selectedModelInspector.ItemDescription).Apply();
        }

        public void BindViews(SmartCurrencyTextView currencyTitle)
        {
        }

        #endregion
    }
}
