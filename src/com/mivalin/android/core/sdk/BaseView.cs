using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

using MvvmCross.Platforms.Android.Views;
using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Base of the app's screens: forwards the activity lifecycle to the view model, loads the
    /// view once after the first start, and holds the top bar and the double-tap guard.
    /// </summary>
    public abstract class BaseView<TViewModel> : MvxActivity<TViewModel> where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Set by subclasses when a back press has started navigating away, so a second press is
        /// ignored; cleared when the screen comes back.
        /// </summary>
        protected bool backPressed;
        protected SafeClickImposer safeClickImposer = new SafeClickImposer();
        protected ITopNavBarView topNavBarView;
        private bool viewLoaded;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            topNavBarView = SmartResolver.GetInstance<ITopNavBarView>();
            ViewModel?.OnViewCreate();
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.OnViewStart();
            if (!viewLoaded)
            {
                viewLoaded = true;
                LoadView();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            backPressed = false;
            ViewModel?.OnViewResume();
        }

        protected override void OnPause()
        {
            ViewModel?.OnViewPause();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.OnViewStop();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.OnViewDestroy();
            safeClickImposer?.Dispose();
            base.OnDestroy();
        }

        /// <summary>
        /// Runs once, after OnCreate and the view model's start, when the views and the view model
        /// are both ready.
        /// </summary>
        protected virtual void LoadView()
        {
        }

        /// <summary>
        /// Connects the shared top bar to this screen's views.
        /// </summary>
        protected virtual void setNavBar()
        {
            topNavBarView = topNavBarView ?? SmartResolver.GetInstance<ITopNavBarView>();
            topNavBarView?.InitilizeViews(Window.DecorView);
        }

        /// <summary>
        /// Applies the app font to the given view, or to the whole screen when none is given.
        /// </summary>
        protected virtual void overrideFonts(bool isBold = false, View view = null)
        {
            view = view ?? Window.DecorView;
            if (view != null)
            {
                FontsManager.Instance.overrideFonts(new List<View> { view }, isBold);
            }
        }

        /// <summary>
        /// True when the back press may go on; subclasses that show something over the screen
        /// close it and return false.
        /// </summary>
        protected virtual bool onInterceptBackNavigation()
        {
            return true;
        }

        protected int convertDpToPixel(float dp)
        {
            return (int)(dp * Resources.DisplayMetrics.Density + 0.5f);
        }

        /// <summary>
        /// The top bar's back button runs OnBackPressed, and its separators show as the bar says.
        /// </summary>
        protected void setBackNavBar()
        {
            safeClickImposer.Impose(FindViewById(Resource.Id.backLayout), OnBackPressed);
            FindViewById<View>(Resource.Id.separatorMenu).Visibility = topNavBarView.GetMenuSeparatorViewStates();
            FindViewById<View>(Resource.Id.separatorBack).Visibility = topNavBarView.GetBackSeparatorViewStates();
        }

        protected void RemoveTotals()
        {
            topNavBarView?.removeTotals();
        }

        protected void CloseKeyboard()
        {
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm?.HideSoftInputFromWindow(CurrentFocus?.WindowToken, 0);
            CurrentFocus?.ClearFocus();
        }
    }
}
