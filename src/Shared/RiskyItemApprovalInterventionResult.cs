/*
 * Intervention result that carries no data beyond its base class.
 */
namespace Shared {
    public class RiskyItemApprovalInterventionResult : AbstractInterventionResult {
        public RiskyItemApprovalInterventionResult() { }
    }
}
