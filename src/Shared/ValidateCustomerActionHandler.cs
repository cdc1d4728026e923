/*
 * Validates a customer for a device through a service agent and maps the results. Initialize
 * stores the id, device id, an optional stored card contract JSON and an optional error callback;
 * ExecuteAsync passes them to the agent and returns the outcome. On success the returned order
 * becomes the current one; errors become outcomes or go to the callback when one is set.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RabbitMQ.Client;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class ValidateCustomerActionHandler : ChangeOrderActionHandler, IValidateCustomerActionHandler
    {
        private string customerId;
        private long deviceId;
        private String existingCustomerCardContract;
        /// <summary>
        /// When set, network errors and reported errors not mapped below go here instead of the
        /// base handling.
        /// </summary>
        private System.Action<SmartException> errorCallback;

        public void Initialize(string customerId, long deviceId, string existingCustomerCardContract = null, Action<SmartException> errorCallback = null)
        {
            this.customerId = customerId;
            this.deviceId = deviceId;
            this.existingCustomerCardContract = existingCustomerCardContract;
            this.errorCallback = errorCallback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IValidateCustomerServiceAgent serviceAgent = SmartResolver.GetInstance<IValidateCustomerServiceAgent>();
            serviceAgent.Initialize(customerId, deviceId, existingCustomerCardContract, successCallback);

            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            // Base handling runs first, then the order is set as the current transaction order.
            base.successCallback(order, shopper);
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            if (errorCallback != null)
            {
                errorCallback(smartException);
                return;
            }

            base.handleNetworkException(smartException);
        }

        protected override void ReportError(SmartException smartException)
        {
            // Checked in order: service not found, EULA, general error, then callback or base; the
            // first match wins.
            if (smartException.code == SmartException.ServiceNotFoundExceptopnCode)
            {
                ReportServiceNotFound();
            }
            else if (smartException.code == SmartException.IncompitbleEulaVersion)
            {
                // LocalizationUtil reacts to this outcome by running the EULA approval flow and
                // retrying.
                outcome = ActionHandlerOutcome.IncompitbleEulaVersion;
            }
            else if (smartException.code == SmartException.GeneralErrorExceptionCode)
            {
                // A general error is mapped to Success, so the caller navigates on as though
                // validation passed.
                outcome = ActionHandlerOutcome.Success;
            }
            else if (errorCallback != null)
            {
                errorCallback(smartException);
            }
            else
            {
                base.ReportError(smartException);
            }

        }

    }
}
