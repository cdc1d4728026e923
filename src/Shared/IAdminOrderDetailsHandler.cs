/*
 * Loads an order's details for the admin view, after Initialize optionally supplies the delegate
 * that runs action handlers.
 */
using System;

namespace Shared
{
    public interface IAdminOrderDetailsHandler
    {
        void Initialize(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null);

        void GetOrderDetails(long orderId, System.Action<bool> callback = null);

        void EnterEditMode();
    }
}
