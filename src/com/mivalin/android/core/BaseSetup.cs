/*
 * Configures the Android side of an MvvmCross app by filling the app-wide SmartResolver with
 * platform implementations before views resolve them. Initialize registers shared instances with
 * RegisterSingleton and factory lambdas with RegisterType, sets up the popup and HUD singletons,
 * and turns on the HTTP proxy when the JVM proxy properties are set. The framework overrides
 * supply the App object and the assemblies that are searched for views and view models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using Shared;
using Android.Webkit;
using CrashlyticsKit;
using Java.Net;
using com.mivalin.devices.api;
using com.mivalin.android.devices.Scandit;
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.sdk.Tools;
using com.mivalin.android.core.sdk.API;
using com.mivalin.android.core.sdk.controls.manualBarcode;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Popups;
using ITopActivity = com.mivalin.android.core.sdk.ITopActivity;
using ICacher = Shared.ICacher;
using MivaLin.ServiceAgent;
using System.Reflection;
using System.Net.Http;
using Android.Views;
namespace com.mivalin.android.core
{
    public abstract class BaseSetup : MvxAndroidSetup<App>
    {
        /// <summary>
        /// A null or empty license skips the scanner setup, so IScannerManager and
        /// IAndroidScannerManager are then not registered here. Every other registration runs
        /// either way.
        /// </summary>
        public virtual void Initialize(string license = "YOUR_SCANDIT_LICENSE_KEY")
        {
            SmartResolver.RegisterSingleton<IImageExtension>(new ImageExtension());
            SmartResolver.RegisterSingleton<Shared.IMobileDeviceProperties>(new AndroidDeviceProperties());
            if (!string.IsNullOrEmpty(license))
            {
                // Init is called on the scanner before the manager wraps it, so the manager is
                // only built around an initialized scanner.
                IScanner scanditScanner = new ScanditScanner(license);
                scanditScanner.Init();

                var androidScannerMan = new ScannerManager(scanditScanner);
                // The same manager object is registered under both interfaces, so resolving either
                // one returns the same scanner state.
                SmartResolver.RegisterSingleton<IAndroidScannerManager>(androidScannerMan);
                SmartResolver.RegisterSingleton<IScannerManager>(androidScannerMan);
            }

            // This runs before any HTTP-related type is registered, so SmartHttpClient has its
            // proxy setting before later code resolves and uses network types.
            setProxy();

            SmartResolver.RegisterSingleton<IFontsProvider>(new FontsProvider());
            SmartResolver.RegisterSingleton<IBarcodeTypes>(new BarcodeTypesBase());
            SmartResolver.RegisterSingleton<Shared.IAppUpdater>(new AppUpdater());
            // RegisterType takes a factory lambda instead of a prebuilt object, unlike the
            // RegisterSingleton calls that pass one instance built here.
            SmartResolver.RegisterType<ICheckForUpdatesExecuter>(() => new CheckForUpdatesExecuter());
            SmartResolver.RegisterType<IHttpMassegeHandlerProvider>(() => { return new AndroidHttpMassegeHandlerProvider(); });
            SmartResolver.RegisterType<INetworkExceptionResolver>(() => { return new AndroidNetworkExceptionResolver(); });
            SmartResolver.RegisterType<ICameraPermissionManager>(() => { return new CameraPermissionManager(); });

            // The popup and HUD singletons get their Android implementations here instead of
            // through the resolver.
            SmartPopup.Instance.Initialize(new SmartAlertDialog());
            SmartResolver.RegisterType<IAndroidSmartExceptionImageProvider>(() => { return new AndroidSmartExceptionImageProvider(); });

            SmartResolver.RegisterType<IManualBarcodeButton>(() => { return new ManualBarcodeButton(); });
            HUD.Instance.Initialize(new com.mivalin.android.sdk.core.Hud());
            SmartResolver.RegisterSingleton<ITopActivity>(new com.mivalin.android.core.sdk.TopActivity());
            SmartResolver.RegisterSingleton<IReleaseOrder>(new ReleaseOrder());
            SmartResolver.RegisterSingleton<IAppForeground>(new AppForeground());
            SmartResolver.RegisterSingleton<ITrustSSLCertificate>(new TrustSSLCertificate());
            SmartResolver.RegisterSingleton<ICacher>(new Cacher());
            SmartResolver.RegisterSingleton<ICartTypesConfiguration>(new CartTypesConfiguration());
            SmartResolver.RegisterSingleton<IChargerListener>(new DummyChargerListener());
            SmartResolver.RegisterSingleton<ILocationManager>(new DummyLocationManager());
            SmartResolver.RegisterSingleton<IWifiManager>(new WifiManager());
            SmartResolver.RegisterSingleton<IAppUnloader>(new DummyAppUnload());
            // Each of these setup objects is resolved and asked to register its own types. They
            // run after the platform registrations above, so anything they resolve during Register
            // can already find those types.
            SmartResolver.GetInstance<ISetupContract>().Register();
            SmartResolver.GetInstance<ISetupServiceAgent>().Register();
            SmartResolver.GetInstance<ISetupActionHandler>().Register();
            SmartResolver.RegisterSingleton<ITopNavBarView>(new  DefaultTopNavBar());
            SmartResolver.RegisterSingleton<IScanCartTopNavBar>(new ScanCartTopNavBar());
            SmartResolver.RegisterSingleton<IMainActivityTopNavBar>(new MainActivityTopNavBar());
            SmartResolver.RegisterSingleton<IEwpsViewTopNavBar>(new EwpsViewTopNavBar());
            SmartResolver.RegisterSingleton<IAdminOrderTabDotsMenuDelegate>(new AdminOrderTabDotsMenuDelegate());
            SmartResolver.RegisterType<IOrderFilterViewDataSource>(() => { return new OrderFilterViewDataSource(); });
            SmartResolver.RegisterType<IOrderScanExecuter>(() => { return new OrderScanExecuter(); });
            SmartResolver.RegisterSingleton<IWebBrowserDelegate>(new DefaultWebBrowserDelegate());
            SmartResolver.RegisterSingleton<IEulaWebBrowserDelegate>(new EulaWebBrowserDelegate());
            SmartResolver.RegisterSingleton<IScanCartViewNavigator>(new ScanCartViewNavigator());
            SmartResolver.RegisterSingleton<IMainViewNavigator>(new MainViewNavigator());
            SmartResolver.RegisterSingleton<IBaseCheckoutNavigator>(new BaseCheckoutNavigator());
            SmartResolver.RegisterSingleton<IAdminNavigatior>(new AdminNavigatior());
            SmartResolver.RegisterType<ISmartActionModeCallback>(() => { return new SmartActionModeCallback(); });
            SmartResolver.RegisterSingleton<ISmartEdittextInputType>(new SmartEdittextInputType());
            SmartResolver.RegisterType<IResetOrderView>(() => { return new ResetOrderConfirmView(); });
            SmartResolver.RegisterType<IWifiPopupView>(() => { return new WifiPopupView(); });
        }

        /// <summary>
        /// MvvmCross calls this to build the application object that it starts.
        /// </summary>
        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        public override IEnumerable<Assembly> GetViewAssemblies()
        {
            // The list starts with the framework's default view assemblies and then adds the
            // assembly that holds MainActivity, so views declared there are found.
            List<Assembly> assemblies = new List<Assembly>();
            assemblies.AddRange(base.GetViewAssemblies());
            assemblies.Add(typeof(MainActivity).GetTypeInfo().Assembly);
            return assemblies;
        }

        public override IEnumerable<Assembly> GetViewModelAssemblies()
        {
            // Only the base assemblies are added, copied into a new list.
            List<Assembly> assemblies = new List<Assembly>();
            assemblies.AddRange(base.GetViewModelAssemblies());
            return assemblies;
        }

        private void setProxy()
        {
            // A host value that ends in '/' has that slash removed. If the property is missing,
            // the ?. operator gives null and the check below returns.
            var httpProxyHost = Java.Lang.JavaSystem.GetProperty("http.proxyHost")?.TrimEnd('/');
            var httpProxyPort = Java.Lang.JavaSystem.GetProperty("http.proxyPort");
            // The proxy is enabled only when both host and port are non-empty. If either one is
            // missing, the client's proxy setting is left as it is.
            if (string.IsNullOrEmpty(httpProxyHost) || string.IsNullOrEmpty(httpProxyPort))
                return;

            SmartHttpClient.setProxyEnabled(true, httpProxyHost, httpProxyPort);
        }

        protected virtual void registerExtentions()
        {

        }
    }
}
