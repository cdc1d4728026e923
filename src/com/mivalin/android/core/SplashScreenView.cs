/*
 * Launcher screen that sets up crash reporting and dynamic links when they are available and
 * applies the app language to the resources' locale. Once the view loads, it signs in with a
 * device id kept in shared preferences. Touching the splash image opens settings straight away for
 * an admin, or after a quick run of nine presses for anyone else. Back press goes to the
 * double-press exit handler.
 */
using Android.App;
using Android.OS;
using Shared;
using Android.Content.PM;
using Android.Content;
using System;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using System.Collections.Generic;
using com.mivalin.android.core.Interfaces;

namespace com.mivalin.android.core
{
    [Activity(Label = "@string/app_name", ScreenOrientation = ScreenOrientation.Portrait, Icon = "@mipmap/icon", MainLauncher = true)]
    public class SplashScreenView : BaseView<SplashScreenViewModel>, View.IOnTouchListener
    {
        private long startMillis = 0;
        private const long doublePressInterval_ms = 1500;

        private AlertDialog eulaBuilder;
        private TextView titleTextView;
        private Button denyButton;
        private Button approveButton;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Crash reporting is initialized only when an implementation can be resolved.
            if (SmartResolver.CanGetInstance<ICrashlyticsInitializer>())
            {
                SmartResolver.GetInstance<ICrashlyticsInitializer>().initialize(this);
            }

            SetContentView(Resource.Layout.view_splash_screen);

            if (SmartResolver.GetInstance<IDynamicLinkResolver>() != null)
            {
                SmartResolver.GetInstance<IDynamicLinkResolver>().initializeFirebase(this);
                SmartResolver.GetInstance<IDynamicLinkResolver>().getDynamicLink(Intent);
            }

            var splashImageView = FindViewById<ImageView>(Resource.Id.splashImageView);
            splashImageView.SetBackgroundResource(Resource.Drawable.splash);
            splashImageView.SetOnTouchListener(this);

            var eulaView = LayoutInflater.Inflate(Resource.Layout.eula, null);

            // The app language code becomes both the JVM default locale and the resource
            // configuration's locale, so resources reloaded by UpdateConfiguration follow it.
            Java.Util.Locale locale = new Java.Util.Locale(LanguageUtils.GetLanguage().code);
            Java.Util.Locale.Default = locale;


            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.M))
            {
                Resources.Configuration.Locale = locale;
                CreateConfigurationContext(Resources.Configuration);
            }
            else
            {
                Resources.Configuration.SetLocale(locale);
            }

            Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
            
            overrideFonts();
        }

        protected override void LoadView()
        {
            base.LoadView();
            SignIn();
        }

        private void overrideFonts()
        {

            var viewsToOverride = new List<View>();
            viewsToOverride.Add(titleTextView);
            viewsToOverride.Add(denyButton);
            viewsToOverride.Add(approveButton);

            FontsManager.Instance.overrideFonts(viewsToOverride);
        }

        void SignIn()
        {
            ViewModel.signIn(getUuid());
        }

        /// <summary>
        /// Returns a stable id. The first call generates a GUID as the default and stores it; later
        /// calls read back that stored value. Commit writes synchronously before the id is
        /// returned.
        /// </summary>
        private string getUuid()
        {

            var sharedPref = GetSharedPreferences("UUID", 0);
            var id = sharedPref.GetString("id", Guid.NewGuid().ToString());

            var editor = sharedPref.Edit();
            editor.PutString("id", id);
            editor.Commit();

            return id;
        }

        /// <summary>
        /// Only Down events are handled, and each one is consumed; other actions return false.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                if (ViewModel.GetUserLifecycleManager().IsAdmin())
                {
                    ViewModel.GoSettings.Execute();
                    return true;
                }

                var timeOfTouch = DateTimeOffset.Now.ToUnixTimeMilliseconds();

                // A run starts on the first press, or once more than 1500 ms have passed since the
                // run's first press; later presses do not move startMillis. The starting press
                // sets count to 8 without decrementing, so settings opens on the ninth press
                // inside the window. Further presses push count below zero until a new run resets
                // it.
                if (startMillis == 0 || timeOfTouch - startMillis > doublePressInterval_ms)
                {
                    startMillis = timeOfTouch;
                    count = 8;
                }
                else
                {
                    count--;
                }

                if(count == 0)
                {
                    ViewModel.GoSettings.Execute();
                    return true;
                }

                return true;
            }
            return false;
        }

        private int count = 8;

        public override void OnBackPressed()
        {
            AppUnloader.Instance.DoublePressToExit(this);
        }

        protected override void OnPause()
        {
            base.OnPause();
        }
    }
}
