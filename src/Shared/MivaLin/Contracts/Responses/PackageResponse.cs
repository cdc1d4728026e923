/*
 * Response listing packages as scanned items, held in a public field rather than a property.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Responses
{
    public class PackageResponse : BaseResponse
    {
        public List<ScannedItem> packages;
    }
}
