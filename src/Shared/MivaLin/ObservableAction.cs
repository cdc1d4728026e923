/*
 * Broadcasts one held Action to a list of Observer<Action> instances: Invoke passes that field to
 * each registered observer's OnPropertyUpdate, in registration order. Null observers and ones
 * already registered are ignored. Dispose disposes every observer and nulls the list, so no method
 * may be called afterwards. Observers must not register or unregister from inside a callback
 * during Invoke, because that changes the list being enumerated.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin
{
    public class ObservableAction : IDisposable
    {
		Action action;

        List<Observer<Action>> observers = new List<Observer<Action>>();

        public void Invoke()
        {
            foreach (var observer in observers)
            {
                observer.OnPropertyUpdate(action);
            }
        }

        public Observer<Action> RegisterObserver(Observer<Action> observer)
        {
            if (observer != null && !observers.Contains(observer))
            {
                observers.Add(observer);
            }
            return observer;
        }

        public void UnregisterObserver(Observer<Action> observer)
        {
            if (observer == null)
            {
                return;
            }

            if (observers.Contains(observer))
            {
                observers.Remove(observer);
            }
        }

        public void Dispose()
        {
            foreach (var observer in observers)
            {
                observer.Dispose();
            }
            observers.Clear();
            observers = null;
        }
    }
}
