/*
 * Wraps a callback and the last value it received. OnPropertyUpdate stores the value and then
 * calls the callback. After Dispose the callback is cleared, so later updates only store the
 * value.
 */
using System;

namespace Shared.MivaLin
{
    public class Observer<T> : IDisposable
    {
        T property;

        Action<T> onPropertyUpdate;

        public Observer(T property, Action<T> onPropertyUpdate)
        {
            this.property = property;
            this.onPropertyUpdate = onPropertyUpdate;
        }

        public void OnPropertyUpdate(T property)
        {
            this.property = property;
            onPropertyUpdate?.Invoke(property);
        }

        public void Dispose()
        {
            property = default(T);
            onPropertyUpdate = null;
        }
    }
}
