/*
 * Basket calculation step. Callers check NeedsBasketCalculation, call Execute with an
 * action-handler runner, a completion and an offline flag, and may call Cancel. A delegate
 * property receives the start and end notifications.
 */
using System;

namespace Shared {
    public interface IBasketCalculation {
        bool NeedsBasketCalculation();
        void Execute(Action<IActionHandlerBase, Action<ActionHandlerOutcome>> executeActionHandlerAsyncAction, Action completion, bool isOffline);
        void Cancel();
        bool ClickedOnCheckout { get; set; }
        bool finishedSuccessfully { get; }
        bool showsPopup { get; }
        IBasketCalculationDelegate basketCalculationDelegate { get; set; }
    }
}
