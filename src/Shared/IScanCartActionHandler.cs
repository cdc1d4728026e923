/*
 * Initialize pairs a SmartBarcode with a ScanCartAction (Swap, Add or Remove), and warningCallback
 * receives an ActionHandlerOutcome.
 */
using System;
using com.mivalin.devices.api;

namespace Shared
{
    public interface iScanCartActionHandler : IActionHandlerBase
    {
        void Initialize(SmartBarcode barcode, ScanCartAction action, Action<ActionHandlerOutcome> warningCallback);
    }   
}
