/*
 * Goes back to the splash screen by first resetting the application lifecycle manager and clearing
 * edit-mode state, then starting SplashScreenView from whatever activity is on top.
 */
using Shared;
using com.mivalin.android.core.sdk;
using Android.Content;

namespace com.mivalin.android.core
{
    public class ReleaseOrder: IReleaseOrder
    {
        public void ShowSplashScreen()
        {
            SmartResolver.GetInstance<IApplicationLifecycleManager>().Reset();
            SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
            // The top activity serves as the Intent's context and starts the splash activity.
            var top = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            var intent = new Intent(top, typeof(SplashScreenView));
            top.StartActivity(intent);
        }

        public void SamplingIpChanged()
        {
        }

        public void goToRelease()
        {
        }
    }
}
