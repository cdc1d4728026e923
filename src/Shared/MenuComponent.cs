/*
 * Lists the menu entries as 25 values, from Transaction at 0 to RetailerDeepLink at 24, with
 * Separator and AdminHeader among the items.
 */
namespace Shared
{
    public enum MenuComponent
    {
        Transaction,
        Cart,
        EditOwnedBags,
        Items,
        Language,
        Currency,
        Reset,
        NewOrder,
        PushOrder,
        History,
        Feedback,
        Eula,
        Mock,
        Separator,
        AdminHeader,
        AdminOrders,
        AdminWaves,
        ChangeServer,
        ChangePassword,
        AdminStoreSelection,
        Sampling,
        RateExperience,
        ExitEditMode,
        SwitchScanner,
        RetailerDeepLink
    }
}
