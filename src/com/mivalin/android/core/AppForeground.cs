/*
 * Decides whether the app is in front by reading the top activity's component from the
 * ActivityManager and checking whether its package name contains the given text. On M and later it
 * uses the first app task; on older versions it uses the first running task.
 */
using System;
using Android.App;
using Android.OS;
using com.mivalin.android.core.sdk;
using MvvmCross.Platforms.Android.Views;
using Android.Content;
using MvvmCross.Platforms.Android.Core;
using System.Linq;
using Shared;
using Android.Support.V4.App;
using MvvmCross;

namespace com.mivalin.android.core
{
    public class AppForeground: IAppForeground
    {
         
        public bool IsAppForeground(string package = "mivalin")
        {
            var topActivity = (MvxActivity)SmartResolver.GetInstance<ITopActivity>().getTopActivity();

            // With no tracked top activity, the app counts as background.
            if (topActivity == null) return false;

            var activityManager = (ActivityManager) topActivity.GetSystemService(Context.ActivityService);

            ComponentName task;
            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.M))
            {
                task = activityManager.AppTasks[0].TaskInfo.TopActivity;
            }
            else
            {
                try
                {
                    task = activityManager.GetRunningTasks(1)[0].TopActivity;
                }
                catch
                {
                    // If the running-task query throws on older versions, the app is assumed to be
                    // in the foreground.
                    return true;
                }
            }

            // The package is matched as a substring, not by equality.
            if (task != null && task.PackageName.Contains(package))
            {
                return true;
            }

            return false;
        }
    }
}
