/*
 * Order request that also carries the id of the operator taking over the order.
 */
namespace Shared
{
	public class HijackOrderRequest : BaseOrderRequest
	{
		public long operatorId { get; set; }

		public HijackOrderRequest(long orderId, long operatorId) : base(orderId) 
		{
			this.operatorId = operatorId;
		}
	}
}
