/*
 * Action handler configured with an order id and a boolean named igonreErrors.
 */
namespace Shared {
    public interface IReleaseOrderActionHandler : IActionHandlerBase {
        void Initialize(long orderId, bool igonreErrors);
    }
}
