using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Names of the screens reported to the splash-screen service.
    /// </summary>
    public static class SplashScreenApi
    {
        public static class Common
        {
            public const string OkStatusScreen = "OkStatusScreen";
        }
    }

    /// <summary>
    /// Reports which screen is shown (to the log).
    /// </summary>
    public class SplashScreenUtils
    {
        public static SplashScreenUtils Instance { get; } = new SplashScreenUtils();

        public void ReportScreen(string screen)
        {
            SmartLogger.log(GetType().Name, $"ReportScreen {screen}");
        }
    }
}
