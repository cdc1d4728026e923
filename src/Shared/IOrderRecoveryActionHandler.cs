/*
 * Action handler contract configured with an order id and a device id.
 */
namespace Shared
{
    public interface IOrderRecoveryActionHandler : IActionHandlerBase
    {
		void Initialize(long orderId, long deviceId);
    }
}
