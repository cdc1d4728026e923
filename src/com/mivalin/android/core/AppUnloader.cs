/*
 * Keeps the last back-press time in one shared instance across all activities. A press within 1500
 * ms of the previous one runs onNavigation, unloads through IAppUnloader and calls FinishAffinity;
 * any other press stores its time and shows a hint. For example, presses at 0 and 1200 ms exit,
 * while presses at 0 and 1600 ms each show the hint.
 */
using System;
using Android.App;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Leaves the app on a second back press within 1.5 s; the first one only shows a hint.
    /// </summary>
    public class AppUnloader
    {
        public static AppUnloader Instance { get; } = new AppUnloader();
        private const long doublePressInterval_ms = 1500;
        private DateTime lastPressTime = DateTime.MinValue;

        public void DoublePressToExit(Activity activity, Action onNavigation = null)
        {
            var now = DateTime.Now;
            if ((now - lastPressTime).TotalMilliseconds <= doublePressInterval_ms)
            {
                // Resetting to MinValue means a later press starts a new pair instead of exiting
                // at once.
                lastPressTime = DateTime.MinValue;
                onNavigation?.Invoke();
                SmartResolver.GetInstance<IAppUnloader>()?.Unload();
                activity?.FinishAffinity();
                return;
            }
            lastPressTime = now;
            if (activity != null)
            {
                Toast.MakeText(activity, activity.Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();
            }
        }
    }
}
