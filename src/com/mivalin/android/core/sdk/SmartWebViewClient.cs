/*
 * Web view client that reports page loading to a shared browser delegate and lets the delegate
 * decide every navigation. Both ShouldOverrideUrlLoading overloads reduce the request to a URL
 * string and go through the same check.
 */
using System;

using Android;

namespace com.mivalin.android.core.sdk
{
    public class SmartWebViewClient : Android.Webkit.WebViewClient
    {
        private Shared.IWebBrowserDelegate webBrowserDelegate;

        public SmartWebViewClient(Shared.IWebBrowserDelegate webBrowserDelegate) : base()
        {
            this.webBrowserDelegate = webBrowserDelegate;
        }

        public override void OnPageStarted(Android.Webkit.WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            // Loading start is reported before the base handling runs.
            webBrowserDelegate.OnLoadingStarted();
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);
            // Loading end is reported after the base handling runs.
            webBrowserDelegate.OnLoadingFinished();
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, Android.Webkit.IWebResourceRequest request)
        {
            return shouldOverrideUrl(view, request.Url.ToString());
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            return shouldOverrideUrl(view, url);
        }

        /// <summary>
        /// Returning true keeps the WebView from loading: a URL the delegate rejects is dropped,
        /// and one meant for an external browser is handed to an ACTION_VIEW intent instead; only
        /// allowed in-app URLs return false and load here.
        /// </summary>
        private bool shouldOverrideUrl(Android.Webkit.WebView view, string url)
        {
            var isLegitURL = webBrowserDelegate.CanNavigateToUrl(url);
            if (!isLegitURL)
            {
                return true;
            }
            else if (webBrowserDelegate.NavigateForwardUsingExternalBrowser(url))
            {
                Android.Content.Intent i = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(url));
                view.Context.StartActivity(i);
                return true;
            }
            return false;
        }
    }
}
