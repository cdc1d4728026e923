/*
 * Validates an order through the order-validate service agent and maps the reply to an outcome.
 * Each public Initialize sets the order id, callbacks and inspector through the private one,
 * adding either a wave barcode and cart number or a reValidate flag. Success stores the order in
 * the validate model inspector and the shopper in the lifecycle manager. Errors, including network
 * failures, go only to the caller's errorCallback, and several order warnings become their own
 * outcomes.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class OrderValidateActionHandler : ChangeOrderActionHandler,
                                              IOrderValidateActionHandler
    {
        /// ===================================================   Create ==================================
        /// ===============================================================================================
        /// <param name="orderId">Id of the active order.</param>
        /// <param name="warningCallback">Warning callback.</param>
        private long orderId;
        private string waveBarcode;
        private int cartNumber;
        private bool reValidate;
        private Action<SmartException> errorCallback;
        private IOrderValidateModelInspector orderValidateModelInspector;

        public void Initialize(long orderId, string waveBarcode, int cartNumber, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null)
        {
            this.Initialize(orderId, warningCallback, errorCallback);
            this.waveBarcode = waveBarcode;
            this.cartNumber = cartNumber;
        }

        /// <summary>
        /// With this overload waveBarcode and cartNumber are not set, so a new instance sends null
        /// and 0.
        /// </summary>
        public void Initialize(long orderId, bool reValidate, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null)
        {
            this.Initialize(orderId, warningCallback, errorCallback);
            this.reValidate = reValidate;
        }

        private void Initialize(long orderId, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null)
        {
            this.orderId = orderId;
            this.warningCallback = warningCallback;
            this.errorCallback = errorCallback;
            orderValidateModelInspector = SmartResolver.GetInstance<IOrderValidateModelInspector>();
        }

        public virtual async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IOrderValidateServiceAgent serviceAgent = SmartResolver.GetInstance<IOrderValidateServiceAgent>();
            serviceAgent.Initialize(orderId, waveBarcode, cartNumber, reValidate, this.successCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        //--OVERRIDE--//
        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);
            // The order goes to the validate inspector rather than replacing the transaction's
            // smart order.
            orderValidateModelInspector.Order = order;
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetShopper(shopper);
            GenerateOutCome(order);
        }


        //--OVERRIDE--//
        protected override void handleNetworkException(SmartException smartException)
        {
            // Network failures are routed to ReportError, so they too end up only in
            // errorCallback.
            ReportError(smartException);
        }

        private void GenerateOutCome(SmartOrder order)
        {
            // Locked, Pending and Validated count as success even when itemErrors is non-empty.
            // For example, a Pending order with two item errors gives OrderValidateSuccess, while
            // any other status with two gives ItemsErrors.
            if (order.status == OrderStatus.Locked || order.status == OrderStatus.Pending || order.status == OrderStatus.Validated)
            {
                outcome = ActionHandlerOutcome.OrderValidateSuccess;
            }
            else if (order.itemErrors != null && order.itemErrors.Count > 0)
            {
                outcome = ActionHandlerOutcome.ItemsErrors;
            }
            else
            {
                outcome = ActionHandlerOutcome.OrderValidateSuccess;
            }
        }

		//--OVERRIDE--//
        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (smartWarning is OrderSmartWarning)
            {
                var orderWarning = smartWarning as OrderSmartWarning;
                var order = orderWarning.smartOrder;

                // An unapproved-intervention warning only sets its outcome; the order it carries
                // is not stored.
                if (smartWarning.code == SmartException.UnapprovedInterventionExcpetionCode)
                { 
                    outcome = ActionHandlerOutcome.UnapprovedInterventions;
                    return;
                }
				else if (smartWarning.code == SmartException.OrderPushedExcpetionCode)
                {
                    // successCallback stores the order and sets an outcome, which the next line
                    // overwrites, so the order is kept but OrderAlreadyPushed is returned.
                    successCallback(order, orderWarning.shopper);
                    outcome = ActionHandlerOutcome.OrderAlreadyPushed;
                    return;
                } else if (smartWarning.code == SmartException.OrderNotYetValidated)
				{
                    successCallback(order, orderWarning.shopper);
                    outcome = ActionHandlerOutcome.OrderNotYetValidated;
                    // Postfix ++ stores the current cartNumber and then raises the field by one.
                    // With cartNumber 2, CartsValidated becomes 2 and a later ExecuteAsync on this
                    // handler sends 3.
                    orderValidateModelInspector.CartsValidated = cartNumber++;
                    return;
                } else if (smartWarning.code == SmartException.NumberOfValidationsExceedsExceptionCode){
                    outcome = ActionHandlerOutcome.Failed;
                    // Failed is returned at once. The order is stored only when the alert's cancel
                    // action runs, and that recomputes outcome, so warningCallback receives the
                    // recomputed value rather than Failed. warningCallback is called without a
                    // null check on this path.
                    SmartPopup.Instance.Alert(smartWarning: smartWarning, cancelAction: () =>
                    {
                        this.successCallback(order, orderWarning.shopper);
                        this.warningCallback(outcome);
                    });
                    return;
                }
            }
            // Other order warnings and all non-order warnings fall through to the base handling.
            base.ReportWarning(smartWarning);
        }

        //--OVERRIDE--//
        protected override void ReportError(SmartException smartException)
        {
            // The base error reporting is never called; when no errorCallback was supplied, the
            // error is dropped.
            errorCallback?.Invoke(smartException);
        }
    }
}
