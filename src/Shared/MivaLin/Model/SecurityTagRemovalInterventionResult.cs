/*
 * Adds nothing to AbstractInterventionResult; only its runtime type distinguishes it.
 */
namespace Shared.MivaLin.Model
{
    public class SecurityTagRemovalInterventionResult : AbstractInterventionResult
    {
        public SecurityTagRemovalInterventionResult()
        {
        }

    }
}
