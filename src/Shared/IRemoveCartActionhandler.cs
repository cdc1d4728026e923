/*
 * Handler configured either for one cart in an order or for an order with a remove-all flag.
 */
namespace Shared
{
    public interface IRemoveCartActionhandler : IActionHandlerBase
	{
		void Initialize(long cartId, long orderId);
		 void Initialize(long orderId, bool removeAll);
	}
}
