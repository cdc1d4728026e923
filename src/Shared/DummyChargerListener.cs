/*
 * Provides a no-op charger listener: IsCharging always reports false, Register and both finish
 * callbacks do nothing, and the two event handler properties are only stored.
 */
using System;

namespace Shared
{
    public class DummyChargerListener : IChargerListener
    {
        public EventHandler OnReleased { get; set; }
        public EventHandler OnEntered { get; set; }

        public bool IsCharging()
        {
            return false;
        }

        public void Register()
        {
            
        }

        public void ReleasedFinished()
        {
            
        }

        public void EnterFinished()
        {

        }
    }
}
