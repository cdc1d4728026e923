/*
 * Action handler contract configured with a uuid string.
 */
namespace Shared {
    public interface IRefreshTokenActionHandler : IActionHandlerBase {
        void Initialize(string uuid);
    }
}
