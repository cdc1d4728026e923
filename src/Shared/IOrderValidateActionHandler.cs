/*
 * Validation handler with two setups: one by wave barcode and cart number, the other by a
 * re-validate flag. Both take a warning callback and an optional error callback.
 */
using System;

namespace Shared {
    public interface IOrderValidateActionHandler : IActionHandlerBase {
        void Initialize(long orderId, string waveBarcode, int cartNumber, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null);
        void Initialize(long orderId, Boolean reValidate, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null);
    }
}
