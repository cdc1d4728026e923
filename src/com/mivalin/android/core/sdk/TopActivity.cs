/*
 * Provides ITopActivity by returning the activity that MvvmCross currently tracks as topmost.
 */
using System.Net.Http;
using Android.App;
using MvvmCross;
using MvvmCross.Platforms.Android;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class TopActivity : ITopActivity
    {
        public Activity getTopActivity()
        {
            return SmartResolver.GetInstance<IMvxAndroidCurrentTopActivity>().Activity;
        }
    }
}
