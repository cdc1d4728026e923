/*
 * Initialize takes the order id, the operator user id and the chosen ReasonType.
 */
namespace Shared
{
    public interface IValidationOverrideActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, long operatorUserId, ReasonType reason);
    }
}
