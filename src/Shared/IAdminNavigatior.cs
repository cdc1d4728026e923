/*
 * Navigation between admin screens, with paired enter and exit methods for the edit-order and
 * edit-own-bags modes.
 */
namespace Shared
{
    public interface IAdminNavigatior
    {
        void NavigateToInitialView();
        void NavigateAsOperator();
        void ExitAdmin();

        void NavigateToEditOrder();
        void ExitEditOrderMode();

        void NavigateToEditOwnBags();
        void ExitEditOwnBagsMode();
    }
}
