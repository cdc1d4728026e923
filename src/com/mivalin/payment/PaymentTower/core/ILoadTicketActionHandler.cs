/*
 * Action handler initialized with a station id and an order id.
 */
using Shared;

namespace com.mivalin.payment.PaymentTower.core
{
    public interface ILoadTicketActionHandler : IActionHandlerBase
    {
        void Initialize(string stationId, long orderId);
    }
}
