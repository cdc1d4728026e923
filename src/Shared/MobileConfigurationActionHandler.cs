/*
 * Fetches the mobile app configuration through a service agent and turns the result into an
 * ActionHandlerOutcome. ExecuteAsync registers successCallback with the agent, awaits the base
 * ExecuteAsync, and then returns the outcome field as the callbacks left it. That is Success once
 * the configuration is stored, Offline on a network exception, and ServiceNotAcceptable for that
 * error code; otherwise it is whatever the base handling set.
 */
using System;
using System.Threading.Tasks;
using Android.Support.V4.View;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MivaLin.ServiceAgent;
using Shared;

namespace Shared
{
	public class MobileConfigurationActionHandler : ActionHandlerBase, IMobileConfigurationActionHandler {

        public void initialize() {
            
        }

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
            SmartLogger.log(GetType().Name, "Executing new mobile config");
            var serviceAgent = SmartResolver.GetInstance<IMobileConfigurationServiceAgent>();
			serviceAgent.initialize(successCallback);
            await ExecuteAsync(serviceAgent);
			return outcome;
		}

        private void successCallback(SmartAppConfiguration appConfiguration) {
            SmartLogger.log(GetType().Name, "New mobile config ended");
            
            SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes = null;

            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppConfiguration(appConfiguration);
            
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Offline;
        }

        protected override void ReportError(SmartException smartException) {
            
            SmartLogger.log(GetType().Name, "New mobile config exception - " + smartException.code);
            
            // Service-not-found goes to ReportServiceNotFound and returns without calling
            // base.ReportError. Only codes other than these two reach the base handling.
            if(smartException.code == SmartException.ServiceNotFoundExceptopnCode) {
                ReportServiceNotFound();                
                return;
            }
            
            if(smartException.code == SmartException.ServiceNotAcceptableExceptopnCode) {
                outcome = ActionHandlerOutcome.ServiceNotAcceptable;
                return;
            }
                        
            base.ReportError(smartException);
        }
    }
}
