/*
 * Removes a cart, or every cart on an order, through a service agent, then stores the order and
 * shopper that come back.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class RemoveCartActionHandler : ActionHandlerBase, IRemoveCartActionhandler
    {
        long cartId;
        long orderId;
        bool removeAll;
        
        /// <summary>
        /// Single-cart form; removeAll keeps its current value, which is false on a new instance.
        /// </summary>
        public void Initialize(long cartId, long orderId)
        {
            this.cartId = cartId;
            this.orderId = orderId;
        }

        /// <summary>
        /// Whole-order form; cartId keeps its current value, which is 0 on a new instance.
        /// </summary>
        public void Initialize(long orderId, bool removeAll)
        {
            this.orderId = orderId;
            this.removeAll = removeAll;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IRemoveCartServiceAgent>();
            // All three values are always sent, so the agent relies on removeAll to tell the two
            // forms apart.
            serviceAgent.Initialize(orderId, cartId, removeAll, callbackAction);

            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        /// <summary>
        /// Replaces the current order and shopper with the server's versions before reporting
        /// Success.
        /// </summary>
        void callbackAction(SmartOrder order, Shopper shopper)
        {
            var transactionManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionManager.SetSmartOrder(order);
            transactionManager.SetShopper(shopper);
            generateOutcome();
        }

        void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
