/*
 * Response envelope that adds a list of department contracts to BaseResponse.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class DepartmentSearchResponse : BaseResponse 
    {
        public List<DepartmentContract> departments { get; set; }
    }
}
