/*
 * Order request for releasing an order that carries only the order id.
 */
namespace Shared
{
	public class ReleaseOrderRequest : BaseOrderRequest
	{
		public ReleaseOrderRequest(long orderId) : base(orderId) { }
	}
}
