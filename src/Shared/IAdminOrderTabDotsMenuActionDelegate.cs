/*
 * Actions behind the admin order tab's dots menu, plus inherited action-handler execution.
 */
namespace Shared
{
    public interface IAdminOrderTabDotsMenuActionDelegate : IExecuteActionHandlerDelegate
    {
        void PushOrderToPos();
        void ShowOrderRecovery();
        void EditOrder();
    }
}
