/*
 * Action handler contract whose Initialize takes a long order id.
 */
namespace Shared {
    public interface IGetLinkedItemBarcodesActionHandler : IActionHandlerBase {
        void Initialize(long orderId);
    }
}
