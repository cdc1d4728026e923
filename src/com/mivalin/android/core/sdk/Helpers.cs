/*
 * Helpers for dp and pixel sizes at the app's display density, Android version checks, and an
 * empty dialog.
 */
using Android.App;
using Android.OS;

namespace com.mivalin.android.core.sdk
{
    public static class DpiToPixelConverter
    {
        /// <summary>
        /// Rounds to the nearest pixel: at density 2.75, 10 dp gives 27.5 + 0.5, truncated to 28.
        /// </summary>
        public static int Convert(float dp) => (int)(dp * Application.Context.Resources.DisplayMetrics.Density + 0.5f);
    }

    public static class PixelToDpiConverter
    {
        /// <summary>
        /// No rounding: 28 px at density 2.75 gives about 10.18 dp.
        /// </summary>
        public static float Convert(float px) => px / Application.Context.Resources.DisplayMetrics.Density;
    }

    public static class VersionCheck
    {
        /// <summary>An empty dialog for the activity; callers set its view and listeners.</summary>
        public static AlertDialog GetBuilder(Activity activity) => new AlertDialog.Builder(activity).Create();
        /// <summary>
        /// Inclusive, so "Above" and "Below" of one version never both hold.
        /// </summary>
        public static bool IsVersionSdkAbove(BuildVersionCodes version) => Build.VERSION.SdkInt >= version;
        public static bool IsVersionSdkBelow(BuildVersionCodes version) => Build.VERSION.SdkInt < version;
    }
}
