using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    /// <summary>
    /// Loads the configuration from the v4 configuration route; a server without it gives
    /// ServiceNotFound or ServiceNotAcceptable, so the caller can fall back to the oldest route.
    /// </summary>
    [Obsolete("[3.16.0] AppConfigurationActionHandler is deprecated, please use MobileConfigurationActionHandler instead.")]
    public class AppConfigurationActionHandler : ActionHandlerBase, IAppConfigurationActionHandler
    {
        public void initialize() { }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            SmartLogger.log(GetType().Name, "Executing get config");
            var serviceAgent = SmartResolver.GetInstance<IAppConfigurationServiceAgent>();
            serviceAgent.initialize(successCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void successCallback(SmartAppConfiguration appConfiguration)
        {
            // As with the other configuration routes, no cart type list of an earlier
            // configuration is kept.
            SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes = null;
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppConfiguration(appConfiguration);
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Offline;
        }

        protected override void ReportError(SmartException smartException)
        {
            if (smartException.code == SmartException.ServiceNotFoundExceptopnCode)
            {
                ReportServiceNotFound();
                return;
            }
            if (smartException.code == SmartException.ServiceNotAcceptableExceptopnCode)
            {
                outcome = ActionHandlerOutcome.ServiceNotAcceptable;
                return;
            }
            base.ReportError(smartException);
        }
    }
}
