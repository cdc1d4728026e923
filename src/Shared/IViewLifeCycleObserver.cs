/*
 * Lets callbacks register and unregister, and exposes the same four lifecycle methods that
 * IViewLifeCycleObserverCallback declares.
 */
namespace Shared
{
    public interface IViewLifeCycleObserver
    {
        void Register(IViewLifeCycleObserverCallback callback);
        void Unregister(IViewLifeCycleObserverCallback callback);
        void OnStart();
        void OnResume();
        void OnPause();
        void OnStop();
    }
}
