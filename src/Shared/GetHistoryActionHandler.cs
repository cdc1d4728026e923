/*
 * Fetches a customer's past orders through a service agent and publishes them to the
 * historical-orders inspector.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class GetHistoryActionHandler : ActionHandlerBase, IGetHistoryActionHandler
    {
        String customerId;

        /// <summary>
        /// Must be called before ExecuteAsync, because the stored id is what gets passed to the
        /// agent.
        /// </summary>
        public void Initialize(String customerId)
        {
            this.customerId = customerId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetHistoryServiceAgent>();
            // The list is stored on the inspector before Success is set, so anything that sees
            // Success can already read the orders.
            serviceAgent.Initialize(customerId, (ordersList) =>
            {
                SmartResolver.GetInstance<IHistoricalOrdersModelInspector>().HistoricalOrders = ordersList;
                outcome = ActionHandlerOutcome.Success;
            });
            await ExecuteAsync(serviceAgent);

            return outcome;
        }
    }
}
