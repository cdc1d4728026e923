/*
 * Action handler contract configured with a box id passed as a string.
 */
namespace Shared {
    public interface IGetLiveImageActionHandler : IActionHandlerBase {
        void Initialize(string boxId);
    }
}
