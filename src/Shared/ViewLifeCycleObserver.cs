/*
 * Keeps an ordered list of lifecycle callbacks and forwards start, resume, pause and stop only to
 * the most recently registered one. With no callbacks, the events are dropped.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class ViewLifeCycleObserver : IViewLifeCycleObserver
    {

        private List<IViewLifeCycleObserverCallback> callbacks = new List<IViewLifeCycleObserverCallback>();

        public void Register(IViewLifeCycleObserverCallback callback)
        {
            // Registering again moves the callback to the end instead of adding a duplicate.
            // Registering A, B, then A leaves B, A, and events then go to A.
            if (callbacks.Contains(callback))
            {
                callbacks.Remove(callback);
            }
            callbacks.Add(callback);
        }

        public void Unregister(IViewLifeCycleObserverCallback callback)
        {
            callbacks.Remove(callback);
        }

        public void OnStart()
        {
            if (callbacks.Count > 0)
            {
                callbacks[callbacks.Count - 1].OnStart();
            }
        }

        public void OnResume()
        {
            if (callbacks.Count > 0)
            {
                callbacks[callbacks.Count - 1].OnResume();
            }
        }

        public void OnPause()
        {
            if (callbacks.Count > 0)
            {
                callbacks[callbacks.Count - 1].OnPause();
            }
        }

        public void OnStop()
        {
            if (callbacks.Count > 0)
            {
                callbacks[callbacks.Count - 1].OnStop();
            }
        }
    }
}
