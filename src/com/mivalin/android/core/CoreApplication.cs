/*
 * Base Android application that, when the process starts, logs a creation event, runs the early
 * setup that the subclass supplies, and schedules a periodic update job. Subclasses pick the
 * MvvmCross setup and app types and must provide the early setup.
 */
using System;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Runtime;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Shared;

namespace com.mivalin.android.core
{
    public abstract class CoreApplication<TSetup, TApp> : MvxAndroidApplication<TSetup, TApp>
        where TSetup : MvxAndroidSetup<TApp>, new()
        where TApp : class, IMvxApplication, new()
    {
        protected abstract AndroidBaseEarlySetup CreateEarlySetup();

        public CoreApplication()
        {
        }

        /// <summary>
        /// Used by the Android runtime to build a managed wrapper around an existing Java
        /// application object.
        /// </summary>
        public CoreApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { 
        }

        public override void OnCreate()
        {
            base.OnCreate();

            SmartLogger.log(this.GetType().Name, $"{ApplicationLifecycleEventsEnum.APPLICATION_CREATED}");

            // Early setup finishes before the job is scheduled. The job always uses id 1, so
            // scheduling on each launch replaces the earlier job with that id instead of adding
            // another.
            CreateEarlySetup().Initialize();

            // Hourly, so one run falls in the update job's 02:30-03:31 window each night.
            ((JobScheduler)GetSystemService(JobSchedulerService)).Schedule(new JobInfo.Builder(1, new ComponentName(this, Java.Lang.Class.FromType(typeof(AppUpdateJobService)))).SetPeriodic(60 * 60 * 1000).Build());
        }
    }
}
