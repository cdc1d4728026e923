/*
 * Fetches the app configuration through the V1 service agent and passes it to the application
 * lifecycle manager. ExecuteAsync registers successCallback with the agent, then awaits the base
 * ExecuteAsync. The returned outcome is whatever the callback or the network-exception override
 * set while that call ran.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    [Obsolete("[3.11.0] AppConfigurationV1 is deprecated, please use AppConfigurationActionHandler instead.")]
    public class AppConfigurationV1ActionHandler: ActionHandlerBase, IAppConfigurationV1ActionHandler
    {
		public void initialize(){}
			
        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
			SmartLogger.log(GetType().Name, "Executing old get config");
			var serviceAgent = SmartResolver.GetInstance<IAppConfigurationV1ServiceAgent>();
			serviceAgent.initialize(successCallback);

            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            // A network failure gives Offline, and the base network handler is not called.
            outcome = ActionHandlerOutcome.Offline;
        }

        private void successCallback(SmartAppConfiguration appConfiguration){
			SmartLogger.log(GetType().Name, "Old get config ended");

            // The supported cart types are reset to null before the new configuration is stored.
            SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes = null;
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppConfiguration(appConfiguration);
			outcome = ActionHandlerOutcome.Success;
        }
    }
}
