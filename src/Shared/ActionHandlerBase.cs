/*
 * Runs one service agent call and turns its result or exception into an ActionHandlerOutcome, plus
 * a popup where needed. A subclass builds an agent whose callback writes outcome, then awaits
 * ExecuteAsync(agent) and reads outcome afterwards. ExecuteAsync first resets outcome to Failed,
 * so a call that throws ends as Failed unless an error path sets another value. A SmartException
 * is sorted into warning, unauthorized, network or plain error; any other exception type is not
 * caught and reaches the caller. The canceled flag, set by Cancel, silences the next reported
 * error once and is then cleared.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public abstract class ActionHandlerBase
    {
        /// <summary>
        /// Read by subclasses once ExecuteAsync returns; reset to Failed at the start of each run
        /// and overwritten by agent callbacks or by the error paths.
        /// </summary>
        protected ActionHandlerOutcome outcome { get; set; }
        /// <summary>
        /// Set by Cancel; each report method consumes it by resetting it to false, so only the next
        /// error or warning is silenced.
        /// </summary>
        protected bool canceled { get; set; }

        /// <summary>
        /// Agent of the latest run, kept so Cancel can forward to it; null until ExecuteAsync is
        /// first called.
        /// </summary>
        IServiceAgentBase serviceAgent;

        protected async Task ExecuteAsync(IServiceAgentBase serviceAgent)
        {
            // Stored before the await so a Cancel issued while the call is in flight reaches this
            // agent.
            this.serviceAgent = serviceAgent;
            this.ResetOutcome();

            try
            {
                await serviceAgent.Execute();
            }
            catch (SmartException e)
            {
                // SmartWarning is tested first because it derives from SmartException; the
                // unauthorized case only sets outcome and shows no popup.
                if (e is SmartWarning)
                {
                    ReportWarning(e as SmartWarning);
                }
                else if(e.code == SmartException.UserNotAuthorizedSmartExceptionCode)
                {
                    ReportUnauthorized();
                }
                else
                {
                    this.BaseReportError(e);
                }
            }
        }

        public void Cancel()
        {
			canceled = true;
			// Null-conditional because Cancel may be called before any ExecuteAsync.
			serviceAgent?.Cancel();
        }

        private void BaseReportError(SmartException smartException)
        {
            // Network failures also set the shared BaseViewModel.lastOperationOffline flag before
            // the overridable handler runs.
            if (smartException is NetworkSmartException)
            {
                BaseViewModel.lastOperationOffline = true;
                handleNetworkException(smartException);
            }
            else
            {
                ReportError(smartException);
            }
        }

        protected virtual void handleNetworkException(SmartException smartException)
        {
            if(canceled)
            {
                // Only this network path records Canceled as the outcome; the other report paths
                // leave it at Failed.
                outcome = ActionHandlerOutcome.Canceled;
                canceled = false;
                return;
            }

            // A global cancel request on ActionHandlerExecuter suppresses the alert but, unlike
            // the local flag, is not reset here.
            if (ActionHandlerExecuter.cancelRequested)
                return;

            SmartPopup.Instance.Alert(smartException, null);
        }

        protected virtual void ReportError(SmartException smartException)
        {
            if(canceled)
            {
                canceled = false;
                return;
            }

            // Only Critical and Error levels raise an alert; lower levels are dropped silently and
            // outcome stays Failed.
            switch (smartException.level)
            {
                case ExceptionLevel.Critical:
                case ExceptionLevel.Error:
                    SmartPopup.Instance.Alert(smartException, null);
                    break;
                default:
                    break;
            }
        }

        protected virtual void ReportWarning(SmartWarning smartWarning)
        {
			if (canceled)
			{
				canceled = false;
				return;
			}

            switch (smartWarning.level)
            {
                case ExceptionLevel.Error:
                    SmartPopup.Instance.Alert(smartWarning, null);
                    break;
                // For Warning and Info, closing the alert stores the warning code, converted to a
                // string key, with the value true.
                case ExceptionLevel.Warning:
                case ExceptionLevel.Info:
                    SmartPopup.Instance.Alert(smartWarning, () => {
                        AppManager.instance.AddObjectToAdditionalAttributes(smartWarning.code + "", true);
                    });
                    break;
                // Approve asks for confirmation, and the code is stored only when the user
                // confirms, so a declined warning is not recorded.
                case ExceptionLevel.Approve:
                    SmartPopup.Instance.Confirm(smartWarning, null, (confirm) => {
                        if (confirm)
                        {
                            AppManager.instance.AddObjectToAdditionalAttributes(smartWarning.code + "", true);
                        }
                    });
                    break;
                default:
                    break;

            }
        }

        private void ReportUnauthorized()
        {
            this.outcome = ActionHandlerOutcome.Unauthorized;
        }

        /// <summary>
        /// Protected so subclasses can map a service-specific error to ServiceNotFound, as
        /// OrderLookupActionHandler does.
        /// </summary>
        protected void ReportServiceNotFound()
        {
            this.outcome = ActionHandlerOutcome.ServiceNotFound;
        }

        private void ResetOutcome()
        {
            this.outcome = ActionHandlerOutcome.Failed;
        }
    }
}
