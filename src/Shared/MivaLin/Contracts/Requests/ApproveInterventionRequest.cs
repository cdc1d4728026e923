/*
 * Request approving one intervention, named by its numeric id, together with the string
 * approverId.
 */
using Shared;

namespace Shared.MivaLin.Contracts.Requests
{
    public class ApproveInterventionRequest
    {
        public long id { get; set; }
        public string approverId { get; set; }

        public ApproveInterventionRequest(long id, string approverId)
        {
            this.id = id;
            this.approverId = approverId;
        }
    }
}
