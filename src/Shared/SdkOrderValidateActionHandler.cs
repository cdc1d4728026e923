/*
 * Validates an order from a uuid, wave barcode, store code and cart barcode through a service
 * agent. Initialize stores the four values; ExecuteAsync passes them with successCallback to the
 * agent, awaits it and returns the outcome. On success the returned order and shopper become the
 * current transaction state.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class SdkOrderValidateActionHandler : ActionHandlerBase, ISdkOrderValidateActionHandler
    {
        private string uuid;
        private string waveBarcode;
        private string storeCode;
        private string cartBarcode;

        public void Initialize(string uuid, string waveBarcode, string storeCode, string cartCode)
        {
            this.uuid = uuid;
            this.waveBarcode = waveBarcode;
            this.storeCode = storeCode;
            // The cartCode parameter is kept as cartBarcode and passed fourth to the agent.
            this.cartBarcode = cartCode;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync()
        {
            ISdkOrderValidateServiceAgnet serviceAgent = SmartResolver.GetInstance<ISdkOrderValidateServiceAgnet>();
            serviceAgent.Initialize(uuid, waveBarcode, storeCode, cartBarcode, successCallback);

            await ExecuteAsync(serviceAgent);
            return this.outcome;
        }

        private void successCallback(SmartOrder smartOrder, Shopper shopper)
        {
            ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(smartOrder);
            transactionLifecycleManager.SetShopper(shopper);

            // Set only after both order and shopper are stored, so Success means the transaction
            // state was updated.
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
