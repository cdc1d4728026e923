/*
 * Dots menu for the admin order tab, initialized with the delegate that performs its actions.
 */
namespace Shared
{
    public interface IAdminOrderTabDotsMenuDelegate : IDotsMenuDelegate
    {
        void Initialize(IAdminOrderTabDotsMenuActionDelegate actionDelegate);
    }
}
