/*
 * Charger listener contract: Register, check whether the device is charging, settable released and
 * entered event handlers, and matching finished acknowledgements.
 */
using System;

namespace Shared {
    public interface IChargerListener {
        void Register();
        bool IsCharging();
        void ReleasedFinished();
        void EnterFinished();
        EventHandler OnReleased { get; set; }
        EventHandler OnEntered { get; set; }
    }
}
