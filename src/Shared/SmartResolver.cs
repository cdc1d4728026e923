/*
 * Wraps the MvvmCross IoC container as a static service locator and initializes the container on
 * first use if none exists yet.
 */
using System;
using MvvmCross;
using MvvmCross.IoC;

namespace Shared
{
    public static class SmartResolver
    {
        public static void RegisterSingleton<T>(T singleton) where T : class
        {
            getProvider().RegisterSingleton<T>(singleton);
        }

        public static void RegisterType<T>(Func<T> ctor) where T : class
        {
            getProvider().RegisterType<T>(ctor);
        }

        public static bool CanGetInstance<T>() where T : class
        {
            return getProvider().CanResolve<T>();
        }

        /// <summary>
        /// Any resolution failure is swallowed and returns null, so callers must null-check types
        /// that may not be registered.
        /// </summary>
        public static T GetInstance<T>() where T : class
        {
            try
            {
                return getProvider().Resolve<T>();
            } catch
            {
                return default(T);
            }
        }

        private static IMvxIoCProvider getProvider()
        {
            if (Mvx.IoCProvider == null)
            {
                MvxIoCProvider.Initialize();
            }

            return Mvx.IoCProvider;
        }
    }
}
