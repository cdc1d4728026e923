/*
 * Internal action handler contract, since it has no access modifier, configured with a customer id
 * string.
 */
namespace Shared {
    interface IGetHistoryActionHandler : IActionHandlerBase {
        void Initialize(string customerId);
    }
}
