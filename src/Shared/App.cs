/*
 * MvvmCross application setup. On construction it hooks an app-wide handler that prints any
 * unhandled exception's message and stack trace to the console. Initialize first fills in the
 * server IP if none is stored, then registers every creatable type whose name ends in "Service" as
 * a lazy singleton under its interfaces, logs the lifecycle step, and starts at the splash screen
 * view model. ZebraApp hooks the same console handler but registers nothing in Initialize.
 */
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using System;
using ZXing;

namespace Shared
{
    public class App : MvxApplication
    {
        public App()
        {
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;
        }

        public override void Initialize()
        {
            initializeServerIp();

            // Lazy singletons are built on first resolve, and each registered interface then
            // returns that same instance.
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();
            SmartLogger.log(this.GetType().Name, "AppLifecycle - App - Initialize");

            RegisterAppStart<SplashScreenViewModel>();
        }

        protected void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;

            Console.WriteLine("=BRK=BRK=BRK=276=BRK= MyHandler caught : " + ex.Message + " " + ex.StackTrace);
        
        }

        /// <summary>
        /// Only writes the IP from the configuration flag when the lifecycle manager returns null
        /// or an empty string, so an IP that is already set is kept.
        /// </summary>
        public void initializeServerIp()
        {
        
            var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();

            if (string.IsNullOrEmpty(applicationLifecycleManager.GetServerIp()))
            {
                var serverIp = SmartResolver.GetInstance<IConfigurationFlag>().ServerIp();
                applicationLifecycleManager.SetServerIp(serverIp);
            }
        }
    }

    public class ZebraApp : MvxApplication
    {
        public ZebraApp()
        {
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;
        }

        public override void Initialize()
        { 
        
        }

        protected void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;

            Console.WriteLine("=BRK=BRK=BRK=276=BRK= MyHandler caught : " + ex.Message + " " + ex.StackTrace);

        }
    }
}
