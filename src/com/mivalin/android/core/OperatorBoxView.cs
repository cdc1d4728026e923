/*
 * Binds one box's id, live weight and live image from waveModelInspector and wires the
 * read-weight, reboot and reset-scale buttons. Closing goes through the view model: back calls
 * GoBack, and the finishAction created here calls Finish. OnDestroy disposes that action and sets
 * it to null.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// One weighing box: its live weight, and buttons to read the weight again, reboot the box
    /// or reset its scale.
    /// </summary>
    [Activity(Label = "OperatorBoxView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OperatorBoxView : MenuableActivity<OperatorBoxViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            this.CreateBinding(FindViewById<Android.Widget.TextView>(Resource.Id.boxIdTextView)).For(tv => tv.Text).To((OperatorBoxViewModel vm) => vm.waveModelInspector.BoxId).Apply();
            this.CreateBinding(FindViewById<Android.Widget.TextView>(Resource.Id.liveWeightTextView)).For(tv => tv.Text).To((OperatorBoxViewModel vm) => vm.waveModelInspector.LiveWeight).Apply();
            this.CreateBinding(FindViewById<Views.Image.ScaleImageView>(Resource.Id.liveImageView)).For(iv => iv.RawImage).To((OperatorBoxViewModel vm) => vm.waveModelInspector.LiveImage).Apply();
            safeClickImposer.Impose(FindViewById(Resource.Id.liveWeightButton), ViewModel.GetLiveWeight);
            safeClickImposer.Impose(FindViewById(Resource.Id.rebootWaveButton), ViewModel.RebootWaver);
            safeClickImposer.Impose(FindViewById(Resource.Id.resetScaleButton), ViewModel.ResetScale);
            // The view model closes this screen through its finish action when it goes back.
            ViewModel.finishAction = new Shared.MivaLin.ObservableAction();
            // The observer ignores the action it receives and always finishes this activity.
            ViewModel.finishAction.RegisterObserver(new Shared.MivaLin.Observer<System.Action>(null, action => Finish()));
            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            setBackNavBar();
        }

        protected override bool CanShowAdminLogin()
        {
            // Admin login is never offered from this screen.
            return false;
        }

        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            // Unlike the other screens, this does not call Finish; the activity closes only when
            // the view model triggers finishAction.
            ViewModel.GoBack();
        }

        protected override void OnDestroy()
        {
            this.ClearAllBindings();
            ViewModel.finishAction?.Dispose();
            // Cleared so the view model keeps no observer that would call Finish on this destroyed
            // activity.
            ViewModel.finishAction = null;
            base.OnDestroy();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_operator_box;
        }
    }
}
