/*
 * Adds no fields to AbstractInterventionResult; only its runtime type sets it apart.
 */
namespace Shared.MivaLin.Model
{
    public class MessageInterventionResult : AbstractInterventionResult
    {
        public MessageInterventionResult()
        {
        }

    }
}
