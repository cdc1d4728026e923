using System;
using Android.App;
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
        /// <summary>
        /// Subclasses supply the setup that runs once the framework application is created.
        /// </summary>
        protected abstract AndroidBaseEarlySetup CreateEarlySetup();

        public CoreApplication()
        {
        }

        public CoreApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { 
        }

        public override void OnCreate()
        {
            // Base setup runs first, then the creation event is logged, then the early setup runs.
            base.OnCreate();

            SmartLogger.log(this.GetType().Name, $"{ApplicationLifecycleEventsEnum.APPLICATION_CREATED}");

            CreateEarlySetup().Initialize();
        }
    }
}
