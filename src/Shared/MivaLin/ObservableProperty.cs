/*
 * Holds a single value and pushes it to registered Observer<T> instances. Set stores the value and
 * calls every observer with it, while Get only reads it. RegisterObserver also triggers a full
 * notification, so every existing observer is called again, not just the new one. Dispose disposes
 * all observers and nulls the list, after which Set and registration throw.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin
{
    public class ObservableProperty<T> : IDisposable
    {
        T Value { get; set; }

        List<Observer<T>> observers = new List<Observer<T>>();

        public ObservableProperty()
        {
            
        }

        public ObservableProperty(T t)
        {
            // No observers exist yet at this point, so this first Set notifies nobody.
            Set(t);
        }

        public void Set(T t)
        {
            Value = t;
            notifyPropertyChanged();
        }

        public T Get()
        {
            return Value;
        }

        void notifyPropertyChanged()
        {
            foreach (var observer in observers)
            {
                observer.OnPropertyUpdate(Value);
            }
        }

        public Observer<T> RegisterObserver(Observer<T> observer)
        {
            if (observer != null && !observers.Contains(observer))
            {
                observers.Add(observer);
                // Example: with observers A and B registered, adding C calls A, B and C with the
                // current value.
                notifyPropertyChanged();
            }
            return observer;
        }

        public void UnregisterObserver(Observer<T> observer)
        {
            if(observer == null)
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
