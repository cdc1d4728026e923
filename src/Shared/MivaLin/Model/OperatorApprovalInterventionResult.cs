/*
 * Adds no fields to AbstractInterventionResult; the age and package results derive from it.
 */
namespace Shared.MivaLin.Model
{
    public class OperatorApprovalInterventionResult : AbstractInterventionResult
    {
        public OperatorApprovalInterventionResult()
        {

        }

    }
}
