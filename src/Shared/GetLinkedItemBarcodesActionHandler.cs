/*
 * Initialize stores the order id. ExecuteAsync passes it, with a callback, to the linked-item
 * service agent and awaits that agent. On a response the callback stores the barcode map in the
 * linked-barcodes model and sets Success. Errors are left to the base handling.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    /// <summary>
    /// Fetches the barcodes linked to each barcode of an order into the linked-barcodes model,
    /// when one is registered.
    /// </summary>
    public class GetLinkedItemBarcodesActionHandler : ActionHandlerBase, IGetLinkedItemBarcodesActionHandler
    {
        private long orderId;

        public void Initialize(long orderId)
        {
            this.orderId = orderId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetLinkedItemServiceAgent>();
            serviceAgent.Initialize(orderId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(Dictionary<string, string[]> linkedBarcodes)
        {
            var linkedItemBarcodesModelInspector = SmartResolver.GetInstance<ILinkedItemBarcodesModelInspector>();
            if (linkedItemBarcodesModelInspector != null)
            {
                // A null map from the server is replaced by an empty one, so this path never
                // leaves linkedBarcodes null.
                linkedItemBarcodesModelInspector.linkedBarcodes = linkedBarcodes ?? new Dictionary<string, string[]>();
            }
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
