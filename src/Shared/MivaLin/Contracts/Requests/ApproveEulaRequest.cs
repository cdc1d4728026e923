/*
 * Request carrying only a customerId, stored as given, for an EULA approval.
 */
using Shared;

namespace Shared.MivaLin.Contracts.Requests
{
    public class ApproveEulaRequest
    {
        public string customerId { get; set; }

        public ApproveEulaRequest(string customerId)
        {
            this.customerId = customerId;
        }
    }
}
