/*
 * Adds nothing to OperatorApprovalInterventionResult; only its runtime type sets it apart.
 */
namespace Shared.MivaLin.Model
{
    public class PackageInterventionResult : OperatorApprovalInterventionResult
    {
        public PackageInterventionResult()
        {
        }
    }
}
