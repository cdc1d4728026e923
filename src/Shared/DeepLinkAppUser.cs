/*
 * Immutable pair of order id and app user id, set once by the constructor.
 */
namespace Shared
{
    public class DeepLinkAppUser
    {
        public DeepLinkAppUser(long orderId, long appUserId)
        {
            this.orderId = orderId;
            this.appUserId = appUserId;
        }

        public long orderId { get; private set; }

        public long appUserId { get; private set; }
    }
}
