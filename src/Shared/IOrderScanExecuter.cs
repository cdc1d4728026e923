/*
 * Executes a scanned barcode with a recovery flag. It takes a recovery action keyed by an Int64
 * and a scan action keyed by a string, and each action is also given the executer. navigate takes
 * the runner for action handlers.
 */
using System;
using com.mivalin.devices.api;
using MvvmCross;

namespace Shared {

    public interface IOrderScanExecuter {
        void execute(SmartBarcode barcode, Boolean isRecovery, Action<Int64, IOrderScanExecuter> orderRecoveryAction, Action<String, IOrderScanExecuter> orderScanAction);
        void navigate(Action<IActionHandlerBase, Boolean, Action<ActionHandlerOutcome>> executeActionHandlerAsync);
       }
}
