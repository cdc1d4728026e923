/*
 * Order response extended with the list of reason contracts returned by an override validation.
 */
using System.Collections.Generic;

namespace Shared
{
    public class OverrideValidationResponse : OrderResponse
    {
        public OverrideValidationResponse()
        {
        }

        public List<Shared.MivaLin.Contracts.Model.ReasonTypeContract> reasons { get; set; }
    }
}
