/*
 * Binds the price and item count to the view model and wires retry and refresh through
 * safeClickImposer. The weight note is shown or hidden from ViewModel.containsWeightIntervention
 * on every resume, and again when refresh calls back.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Checkout failed (the cart did not pass the weighing): the totals, a note when an item's
    /// weight is missing, and retry, refresh or back to scanning.
    /// </summary>
    [Activity(Label = "EwpsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EwpsView : MenuableActivity<EwpsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();

            this.CreateBinding(FindViewById<TextView>(Resource.Id.priceTextView)).For(tv => tv.Text).To((EwpsViewModel vm) => vm.Price).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.totalItemsTextView)).For(tv => tv.Text).To((EwpsViewModel vm) => vm.TotalItems).Apply();
            safeClickImposer.Impose(FindViewById(Resource.Id.retryButton), ViewModel.Retry);
            // showWeightIntervention is passed to RefreshOrder as the callback so the note can be
            // updated against the refreshed order.
            safeClickImposer.Impose(FindViewById(Resource.Id.refreshButton), () => ViewModel.RefreshOrder(showWeightIntervention));
            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            SmartResolver.GetInstance<IEwpsViewTopNavBar>()?.InitializeBackButton(Window.DecorView);
            setBackNavBar();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This runs on every resume, not just on create, so the note reflects the order each
            // time the screen comes back.
            showWeightIntervention();
        }

        void showWeightIntervention()
        {
            FindViewById<View>(Resource.Id.weightInterventionTextView).Visibility = ViewModel.containsWeightIntervention() ? ViewStates.Visible : ViewStates.Gone;
        }

        public override void OnBackPressed()
        {
            // backPressed makes repeat presses no-ops once leaving has begun, and a false from
            // onInterceptBackNavigation cancels the press.
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            ViewModel.GoBack();
            Finish();
        }

        protected override void OnDestroy()
        {
            // Bindings are cleared before the base teardown so none writes to views of a destroyed
            // activity.
            this.ClearAllBindings();
            base.OnDestroy();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_ewps;
        }
    }
}
