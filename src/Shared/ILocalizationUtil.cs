/*
 * Hooks for sign-in completion, navigation with an active order and a scanned cart. Each hook can
 * optionally take the runner that executes action handlers with a HUD flag and a completion.
 */
using System;

namespace Shared
{
    public interface ILocalizationUtil
    {
        void SignInCompleted(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null);
        /// <summary>
        /// Only this hook also takes a flag that asks for the scanner to be delayed.
        /// </summary>
        void NavigateWithActiveOrder(bool shouldDelayScanner = false, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null);
        void DidScanCart(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null);
    }
}
