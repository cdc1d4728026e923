/*
 * App updater contract. Initialize registers callbacks for the update check result, progress and
 * completion, and Update starts from an app URL. IsAppUpdating can be read and set.
 */
using System;

namespace com.mivalin.devices.api
{
    public interface IAppUpdater
    {
        bool IsAppUpdating { get; set; }
        void Initialize(Action<int,bool,string,string> onUpdateCheckCompleted, Action<int> onProgress, Action<Boolean> OnCompleted);
        void Update(String appUrl);
    }
}
