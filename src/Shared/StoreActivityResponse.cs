/*
 * Response that lists store activity contracts along with the shared header.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class StoreActivityResponse : BaseResponse
    {
        public List<StoreActivityContract> storeActivities { get; set; }
    }
}
