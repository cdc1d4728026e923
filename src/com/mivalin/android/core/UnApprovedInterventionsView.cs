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
    /// Waiting screen while staff approve the order's interventions; the check button looks the
    /// order up again and moves on once everything is approved.
    /// </summary>
    [Activity(Label = "UnApprovedInterventionsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UnApprovedInterventionsView : MenuableActivity<UnApprovedInterventionsViewModel>
    {
        // While the screen shows, the order is looked up again every few seconds, so it moves on by itself once staff approve.
        readonly Handler pollHandler = new Handler();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();

            this.CreateBinding(FindViewById<TextView>(Resource.Id.priceTextView)).For(tv => tv.Text).To((UnApprovedInterventionsViewModel vm) => vm.Price).Apply();
            safeClickImposer.Impose(FindViewById(Resource.Id.checkInterventionButton), ViewModel.CheckIntervention);
            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            // There is no way back from here: the order waits for approval.
            FindViewById<View>(Resource.Id.backLayout).Visibility = ViewStates.Gone;
            FindViewById<View>(Resource.Id.separatorMenu).Visibility = topNavBarView.GetMenuSeparatorViewStates();
            FindViewById<View>(Resource.Id.separatorBack).Visibility = ViewStates.Gone;
        }

        protected override void OnResume()
        {
            base.OnResume();
            pollHandler.PostDelayed(poll, 3000);
        }

        void poll()
        {
            ViewModel.CheckIntervention();
            pollHandler.PostDelayed(poll, 3000);
        }

        protected override void OnPause()
        {
            pollHandler.RemoveCallbacksAndMessages(null);
            base.OnPause();
        }

        public override void OnBackPressed()
        {
            onInterceptBackNavigation();
        }

        protected override void OnDestroy()
        {
            this.ClearAllBindings();
            base.OnDestroy();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_unapproved_interventions;
        }
    }
}
