/*
 * Listener notified of an intervention approval, which receives the delegate used to execute
 * action handlers.
 */
namespace Shared {
    public interface IInterverntionApprovedListener
    {
        void OnIntervertionApproved(IExecuteActionHandlerDelegate executeActionHandlerDelegate);
    }
}
