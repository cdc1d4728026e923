/*
 * Loads a list of order headers, either by store and cart barcode or by a single order id. The
 * sorted result goes into the order list model inspector. Either Initialize overload resolves that
 * inspector and initializes it before ExecuteAsync. When skipErrorHandling is set, network errors,
 * warnings and errors all skip the base reporting.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class OrderListActionHandler : ActionHandlerBase, IOrderListActionHandler
	{
		private long? storeId;
		private string cartBarcode;
        private long? orderId;
        private bool skipErrorHandling;
        
        IOrderListModelInspector orderListModelInspector;

		public void Initialize(long? storeId, string cartBarcode, bool skipErrorHandling = false)
		{   
            this.storeId = storeId;
			this.cartBarcode = cartBarcode;
            this.skipErrorHandling = skipErrorHandling;
			Initialize();
		}

        /// <summary>
        /// This overload leaves storeId and cartBarcode untouched. Since ExecuteAsync checks
        /// orderId first, an orderId that has been set always wins.
        /// </summary>
        public void Initialize(long orderId)
        {
            this.orderId = orderId;
            Initialize();
        }

        void Initialize() {
            orderListModelInspector = SmartResolver.GetInstance<IOrderListModelInspector>();
            orderListModelInspector.Initialize();
        }

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IOrderListServiceAgent>();
            // When orderId has a value, the order-id request is used. Otherwise storeId, which may
            // be null, and cartBarcode are sent.
            if (orderId.HasValue) serviceAgent.Initialize(orderId.Value, Callback);
            else serviceAgent.Initialize(storeId, cartBarcode, Callback);

			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void Callback(List<OrderHeaderType> orders)
		{
            // If the handler was canceled, the result is dropped. The inspector and outcome are
            // left unchanged.
            if (canceled)
			    return;

			// The list is sorted in place with OrderHeaderType's default comparer before it is
			// published.
			orders.Sort();
			orderListModelInspector.Orders = orders;
			GenerateOutCome(orders);
		}
				
        protected override void handleNetworkException(SmartException smartException)
        {
            // With skipErrorHandling set, the failure is swallowed and outcome keeps whatever
            // value it already had.
            if(!skipErrorHandling) {
                base.handleNetworkException(smartException);
			}
		}

		protected override void ReportWarning(SmartWarning smartWarning)
		{
			if(!skipErrorHandling) {
				base.ReportWarning(smartWarning);
			}
		}

		protected override void ReportError(SmartException smartException)
		{
			if(!skipErrorHandling) {
				base.ReportError(smartException);
			}
		}

        private void GenerateOutCome(List<OrderHeaderType> orders)
        {
			// The outcome is GetOrderListOk for any delivered list, including an empty one.
			outcome = ActionHandlerOutcome.GetOrderListOk;
        }
	}
}
