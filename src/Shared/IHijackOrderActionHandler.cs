/*
 * Action handler contract configured with an operator id and an order id.
 */
namespace Shared
{
    public interface IHijackOrderActionHandler : IActionHandlerBase
    {
        void Initialize(long operatorId, long orderId);
    }
}
