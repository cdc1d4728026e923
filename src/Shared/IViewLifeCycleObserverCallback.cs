/*
 * Receives the same OnStart, OnResume, OnPause and OnStop calls the observer exposes.
 */
namespace Shared
{
    public interface IViewLifeCycleObserverCallback
    {
        void OnStart();
        void OnResume();
        void OnPause();
        void OnStop();
    }
}
