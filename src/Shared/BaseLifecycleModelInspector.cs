/*
 * Base for model inspectors whose state is saved and restored only while they are initialized.
 * SaveState writes the flag first and the subclass payload only when the flag is set; RestoreState
 * reads the flag and only then the payload, so both sides stay aligned.
 */
using Xamarin.Android.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Android.OS;
using MvvmCross.ViewModels;

namespace Shared {
public abstract class BaseLifecycleModelInspector : MvxNotifyPropertyChanged, IBaseLifecycleModelInspector, ISavedStateOwner {
    private
    bool initialized;

    public
    void Initialize() {
        SmartLogger.log(GetType().ToString(), "Initialize");
        this.initialized = true;
    }

    public bool IsInitialized() {
        return initialized;
    }

    protected abstract
    void OnSaveState(ISerializer serializer, int flags);

    protected abstract
    void OnRestoreState(IDeserializer deserializer);

    public void SaveState(ISerializer serializer, int flags) {
        serializer.WriteBoolean(this.initialized);
        if (this.initialized) {
            SmartLogger.log(GetType().ToString(), "SaveState");
            this.OnSaveState(serializer, flags);
        }
    }

    public void RestoreState(IDeserializer deserializer) {
        this.initialized = deserializer.ReadBoolean();
        if (this.initialized) {
            SmartLogger.log(GetType().ToString(), "RestoreState");
            this.OnRestoreState(deserializer);
        }
    }

    /// <summary>
    /// Overrides that skip base.Clear leave the flag set, so the next SaveState still writes their
    /// payload.
    /// </summary>
    public virtual
    void Clear() {
        SmartLogger.log(GetType().ToString(), "Clear");
        this.initialized = false;
    }
}
}
