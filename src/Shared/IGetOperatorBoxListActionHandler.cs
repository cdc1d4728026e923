/*
 * Action handler contract whose Initialize takes a long store id.
 */
namespace Shared {
    public interface IGetOperatorBoxListActionHandler : IActionHandlerBase {
        void Initialize(long storeId);
    }
}
