using System;
using System.Linq;
using System.Net.NetworkInformation;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Popups;

namespace com.mivalin.android.sdk.core
{
    /// <summary>
    /// The loading overlay: a non-cancelable dialog with a spinner and a title over the top
    /// activity. Calls may come from any thread; the dialog work runs on the UI thread. When
    /// SecondsForTimeOut is set, an overlay still up after that time is taken down.
    /// </summary>
    public class Hud : IHud
    {
        private readonly Handler handler = new Handler(Looper.MainLooper);
        private Dialog dialog;
        private TextView titleView;
        private int shown;

        public int SecondsForTimeOut { get; set; }

        public void Show(string title = "")
        {
            handler.Post(() =>
            {
                var activity = SmartResolver.GetInstance<ITopActivity>()?.getTopActivity();
                if (activity == null || activity.IsFinishing)
                {
                    return;
                }
                if (dialog == null || !dialog.IsShowing || dialog.Context != activity)
                {
                    dismiss();
                    var layout = new LinearLayout(activity);
                    layout.AddView(new ProgressBar(activity));
                    titleView = new TextView(activity);
                    layout.AddView(titleView);
                    dialog = new Dialog(activity);
                    dialog.SetContentView(layout);
                    dialog.SetCancelable(false);
                    dialog.Show();
                }
                titleView.Text = title ?? "";
                var current = ++shown;
                if (SecondsForTimeOut > 0)
                {
                    handler.PostDelayed(() => { if (current == shown) dismiss(); }, SecondsForTimeOut * 1000L);
                }
            });
        }

        public void Hide()
        {
            handler.Post(dismiss);
        }

        public void SetTitle(string title)
        {
            handler.Post(() =>
            {
                if (titleView != null)
                {
                    titleView.Text = title ?? "";
                }
            });
        }

        private void dismiss()
        {
            shown++;
            dialog?.Dismiss();
            dialog = null;
            titleView = null;
        }
    }
}

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Asks once per run for the camera the scanner needs. The Android permission request itself
    /// is not in the platform this build runs on, so asking is recorded in the log.
    /// </summary>
    public class CameraPermissionManager : ICameraPermissionManager
    {
        private static bool asked;

        public void AskPermissionIfNeeded()
        {
            if (asked)
            {
                return;
            }
            asked = true;
            SmartLogger.log(GetType().Name, "camera permission asked");
        }
    }

    /// <summary>
    /// The "recalculating" prompt shown while an edited order is validated again.
    /// </summary>
    public class RecalculatePromptView : IRecalculatePrompt
    {
        private Dialog dialog;

        public void show()
        {
            var activity = SmartResolver.GetInstance<ITopActivity>()?.getTopActivity();
            activity?.RunOnUiThread(() =>
            {
                if (activity.IsFinishing || dialog != null)
                {
                    return;
                }
                var textView = new TextView(activity) { Text = LanguageUtils.LocalizedString("recalculating_prompt_text") };
                FontsManager.Instance.overrideFont(textView, true);
                dialog = new Dialog(activity);
                dialog.SetContentView(textView);
                dialog.SetCancelable(false);
                dialog.Show();
            });
        }

        public void hide()
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                dialog?.Dismiss();
                dialog = null;
            });
        }
    }

    /// <summary>
    /// Asks the user to confirm resetting the order, in the app's confirm dialog.
    /// </summary>
    public class ResetOrderConfirmView : IResetOrderView
    {
        public virtual void Show(SmartException exception, string messageParam, Action<bool> completionHandler, bool shouldHideCancel)
        {
            new ConfirmView().Show(exception, messageParam, completionHandler, shouldHideCancel);
        }
    }

    /// <summary>
    /// Tells the shopper the store's Wi-Fi network is available; the completion runs when the
    /// message is closed.
    /// </summary>
    public class WifiPopupView : IWifiPopupView
    {
        public void show(string messageParam, Action completion)
        {
            new AlertView().Show(new WifiAvailableException(), messageParam, completion, null);
        }
    }
}

namespace com.mivalin.android.core.sdk.Tools
{
    /// <summary>
    /// Whether the device is on a Wi-Fi network: a wireless network interface that is up.
    /// </summary>
    public class WifiManager : IWifiManager
    {
        public bool isConnected()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && n.OperationalStatus == OperationalStatus.Up);
        }

        /// <summary>
        /// Joining a network is left to the user and the system settings.
        /// </summary>
        public void Reconnect()
        {
        }
    }

    /// <summary>
    /// Embedded browser pages: the overlay shows while a page loads, any http(s) page may open
    /// and nothing goes to the external browser.
    /// </summary>
    public class DefaultWebBrowserDelegate : IWebBrowserDelegate
    {
        protected string url;

        public virtual void Initialize(string url)
        {
            this.url = url;
        }

        public virtual void OnLoadingStarted()
        {
            HUD.Instance.Show("");
        }

        public virtual void OnLoadingFinished()
        {
            HUD.Instance.Hide();
        }

        public virtual bool NavigateForwardUsingExternalBrowser(string url)
        {
            return false;
        }

        public virtual bool CanNavigateToUrl(string url)
        {
            return url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// The EULA page: only pages of the EULA's own site open, long presses are blocked and the
    /// finished load is reported to the EULA dialog, which then shows itself.
    /// </summary>
    public class EulaWebBrowserDelegate : DefaultWebBrowserDelegate, IEulaWebBrowserDelegate
    {
        private Action onLoadingFinished;

        public void Initialize(string url, Action onLoadingFinished)
        {
            Initialize(url);
            this.onLoadingFinished = onLoadingFinished;
        }

        public override void OnLoadingFinished()
        {
            onLoadingFinished?.Invoke();
        }

        public override bool CanNavigateToUrl(string url)
        {
            Uri eula, target;
            if (!Uri.TryCreate(this.url ?? "", UriKind.Absolute, out eula) || !Uri.TryCreate(url ?? "", UriKind.Absolute, out target))
            {
                return base.CanNavigateToUrl(url);
            }
            return string.Equals(eula.Host, target.Host, StringComparison.OrdinalIgnoreCase);
        }

        public bool enableLongClick()
        {
            return false;
        }
    }
}

namespace com.mivalin.android.core.sdk.Tools
{
    /// <summary>
    /// Shows one of the app's drawables, by name, in the image view; an unknown name leaves the
    /// view as it is.
    /// </summary>
    public class ImageExtension : com.mivalin.android.core.IImageExtension
    {
        public void GetImage(string name, ImageView target)
        {
            if (target == null || string.IsNullOrEmpty(name))
            {
                return;
            }
            var id = target.Resources.GetIdentifier(name.ToLower(), "drawable", target.Context.PackageName);
            if (id != 0)
            {
                target.SetImageResource(id);
            }
        }
    }

    /// <summary>
    /// Registered at setup for the backend's certificate. The backend of this build is reached
    /// over plain http on this machine, so there is no certificate to trust and nothing to set.
    /// </summary>
    public class TrustSSLCertificate : ITrustSSLCertificate
    {
    }
}
