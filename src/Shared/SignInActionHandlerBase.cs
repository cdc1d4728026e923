/*
 * Shared error handling for sign-in handlers. An incompatible EULA or client version gets its own
 * outcome. Any other error is marked Failed and passed to the base, and network errors become
 * Offline. Subclasses call generateOutcome on success.
 */
using MivaLin.ServiceAgent;

namespace Shared
{
	public abstract class SignInActionHandlerBase : ActionHandlerBase
	{
		#region ActionHandlerBase implementation

		protected override void ReportError(SmartException smartException)
		{
			SmartLogger.log(GetType().Name, "Sign in exception - " + smartException.code);
			if (smartException.code == SmartException.IncompitbleEulaVersion)
			{
				outcome = ActionHandlerOutcome.IncompitbleEulaVersion;
			}
			else if (smartException.code == SmartException.IncompatibleClientVersionExceptionCode)
			{
				outcome = ActionHandlerOutcome.VersionOutOfDate;
			}
			else
			{
				outcome = ActionHandlerOutcome.Failed;
				base.ReportError(smartException);
			}
		}

		protected override void handleNetworkException(SmartException smartException)
		{
			outcome = ActionHandlerOutcome.Offline;
		}
		
		#endregion

		#region Common methods

		protected void generateOutcome()
		{
			outcome = ActionHandlerOutcome.Success;
		}
		
		#endregion
	}
}
