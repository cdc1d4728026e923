/*
 * Adds nothing to AbstractInterventionResult; only its runtime type distinguishes it.
 */
namespace Shared
{
    public class NotificationInterventionResult : AbstractInterventionResult
    {
        public NotificationInterventionResult()
        {
        }

    }
}
