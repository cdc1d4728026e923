/*
 * Order request that adds nothing beyond the order id held by the base.
 */
namespace Shared
{
    public class DigitalWalletOrderRequest : BaseOrderRequest
    {
        public DigitalWalletOrderRequest(long orderId) : base(orderId)
        {
        }
    }
}
