/*
 * Action handler contract configured with an abstract intervention result through Initialize.
 */
namespace Shared {
    public interface IApproveInterventionActionHandler : IActionHandlerBase {
        void Initialize(AbstractInterventionResult interventionResult);
    }
}
