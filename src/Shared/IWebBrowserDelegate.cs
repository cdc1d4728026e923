namespace Shared
{
    /// <summary>
    /// Hooks for the embedded browser's loading and navigation.
    /// </summary>
    public interface IWebBrowserDelegate
    {
        void Initialize(string url);
        void OnLoadingStarted();
        void OnLoadingFinished();

        /// <summary>
        /// We might need to navigate forward using the native platform's browser.
        /// In the old Applozic view model, we cannot execute navigation in order to redirect the browser.
        /// Right now this has been implemented only for iOS.
        /// </summary>
        bool NavigateForwardUsingExternalBrowser(string url);

        /// <summary>
        /// Decides whether the embedded browser may open the given URL.
        /// </summary>
        bool CanNavigateToUrl(string url);
    }
}
