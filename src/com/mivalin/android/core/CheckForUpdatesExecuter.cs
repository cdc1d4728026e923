using System;
using Android.App;
using Android.Content;
using MivaLin.ServiceAgent;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Asks the server for the latest Android version (GetVersion service agent) and, when it is newer than this app's,
    /// hands the new package to Android's package installer. The completion gets (error code or 0, update found,
    /// latest version, package url); the callback gets whether an update was handed on.
    /// </summary>
    public class CheckForUpdatesExecuter : ICheckForUpdatesExecuter
    {
        Action<int, bool, string, string> updateCheckCompletedAction;
        Action<bool> callback;
        string updateUrl;

        public void Initialize(Action<int, bool, string, string> updateCheckCompletedAction, Action<bool> callback = null, string updateUrl = null)
        {
            this.updateCheckCompletedAction = updateCheckCompletedAction;
            this.callback = callback;
            this.updateUrl = updateUrl ?? LanguageUtils.LocalizedString("apkLink");
        }

        public async void Execute()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetVersionServiceAgent>();
            serviceAgent.Initialize(onVersion);
            try
            {
                await serviceAgent.Execute();
            }
            catch (Exception e)
            {
                updateCheckCompletedAction?.Invoke((e as SmartException)?.code ?? -1, false, null, updateUrl);
                callback?.Invoke(false);
            }
        }

        private void onVersion(VersionResponse response)
        {
            bool newer = version(response.androidLatest) > version(DeviceUtils.getAppVersion());
            updateCheckCompletedAction?.Invoke(0, newer, response.androidLatest, updateUrl);
            if (newer)
            {
                var install = new Intent(Intent.ActionInstallPackage, Android.Net.Uri.Parse(updateUrl));
                install.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(install);
            }
            callback?.Invoke(newer);
        }

        private static Version version(string value) => Version.TryParse(value?.Contains('.') == true ? value : value + ".0", out var v) ? v : new Version(0, 0);
    }
}
