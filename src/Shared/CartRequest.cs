/*
 * Request body for cart changes on an order, carrying either a single cart id or the removeAll
 * flag.
 */
namespace Shared
{
    public class CartRequest
    {
        public long cartId;
        public long orderId;
        public bool removeAll;

        public CartRequest(long cartId, long orderId)
        {
            this.cartId = cartId;
            this.orderId = orderId;            
            this.removeAll = false;
        }

        /// <summary>
        /// cartId stays 0 here: new CartRequest(42, true) gives cartId 0, orderId 42 and removeAll
        /// true.
        /// </summary>
        public CartRequest(long orderId, bool removeAll)
        {
            this.orderId = orderId;
            this.removeAll = removeAll;
        }
    }
}
