/*
 * Request with one public storeId field that names the store whose owned packages are requested.
 */
using Shared;

namespace Shared.MivaLin.Contracts.Requests
{
    public class GetOwnedPackagesRequest
    {
        public long storeId;

        public GetOwnedPackagesRequest(long storeId)
        {
            this.storeId = storeId;
        }
    }
}
