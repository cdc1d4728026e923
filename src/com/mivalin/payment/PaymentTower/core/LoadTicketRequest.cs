/*
 * Carries the station id and order id as the body sent to the load-ticket service.
 */
namespace com.mivalin.payment.PaymentTower.core
{
	public class LoadTicketRequest
	{
		public string stationId { get; }
		public long orderId { get; }

		public LoadTicketRequest(string stationId, long orderId)
		{
			this.stationId = stationId;
			this.orderId = orderId;
		}
	}
}
