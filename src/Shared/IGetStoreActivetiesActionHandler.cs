/*
 * Action handler configured with a user id; skipErrorHandling defaults to false and isV4 defaults
 * to true.
 */
namespace Shared {
    public interface IGetStoreActivetiesActionHandler : IActionHandlerBase {
        void Initialize(long userId, bool skipErrorHandling = false, bool isV4 = true);
    }
}
