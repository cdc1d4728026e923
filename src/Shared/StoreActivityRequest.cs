/*
 * Requests the store activities of one user, identified by id.
 */
namespace Shared
{
    public class StoreActivityRequest
    {
        public long userId { get; set; }

        public StoreActivityRequest(long userId)
        {
            this.userId = userId;
        }
    }
}
