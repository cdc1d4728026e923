/*
 * Exposes a read-only order-updated flag, with NotifyOrderUpdated to signal a change.
 */
namespace Shared
{
    public interface IAdminOrderModelInspector
    {
        bool orderUpdated { get; }
        void NotifyOrderUpdated();
    }
}
