/*
 * Lets an admin approve interventions, remove scanned items and release the current order. Each
 * action resolves an action handler and runs it through the base view model's
 * ExecuteActionHandlerAsync. The current order is read from ITransactionLifecycleManager every
 * time, never stored. After an approval or removal, the intervention model inspector recounts
 * unapproved interventions from the order as it stands after the action. Removal also hands
 * removeItemsCallback to the handler; if that callback sees ScanError, it starts an order release,
 * and a successful release shows the splash screen.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
    /// <summary>
    /// Admin order intervention base.
    /// </summary>
    public class AdminOrderInterventionsViewModel : BaseViewModel, IExecuteActionHandlerDelegate
    {
        #region view life-cyle

        /// <summary>
        /// Raises the view create event.
        /// </summary>
        public override void OnViewCreate()
        {
            base.OnViewCreate();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
        }

        #endregion

        #region user actions

        /// <summary>
        /// Execute approve intervention action.
        /// </summary>
        public void ExecuteApproveIntervention(AbstractInterventionResult interventionResult, Action interventionApprovedCallback)
        {
            var modelinspector = SmartResolver.GetInstance<IInterventionModelInspector>();
            IApproveInterventionActionHandler actionHandler = SmartResolver.GetInstance<IApproveInterventionActionHandler>();
            IUserLifecycleManager userManager = SmartResolver.GetInstance<IUserLifecycleManager>();

            // The approver is set before Initialize so the handler receives it. This changes the
            // caller's object.
            interventionResult.approverId = userManager.GetOperatorName();

            actionHandler.Initialize(interventionResult);

            ExecuteActionHandlerAsync(actionHandler, true, outcome =>
            {
                // The order-updated notice is raised for every outcome; the follow-up steps run
                // only for a non-default outcome.
                SmartResolver.GetInstance<IAdminOrderModelInspector>().NotifyOrderUpdated();
                // The enum's zero value is treated as no result, so the count update, the caller's
                // callback and the listener are all skipped.
                if (outcome != default(ActionHandlerOutcome))
                {
                    // The order is fetched again after the action, so the unapproved count
                    // reflects the approval that just ran.
                    SmartOrder smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
                    modelinspector.CalculateUnapprovedInterventionCount(smartOrder);
                    interventionApprovedCallback.Invoke();
                    var unapprovedListener = SmartResolver.GetInstance<IInterverntionApprovedListener>();
                    // The approval listener is optional; if nothing resolves, the notification is
                    // skipped.
                    if (unapprovedListener != null)
                    {
                        unapprovedListener.OnIntervertionApproved(this);
                    }
                }
            });
        }

        /// <summary>
        /// Execute remove item actions.
        /// </summary>
        public void remove(List<ScannedItem> items, Action callback)
        {
            //convert ScannedItem to BarcodeParameters
            var converter = new BarcodeParametersConverter();
            var barcodeParameters = converter.Convert(items);
            // Passing false as removeAll removes only the converted barcodes, not the whole order.
            this.ExecuteRemoveItemsActionHandler(barcodeParameters, false, callback);
        }

        /// <summary>
        /// The method to determines if the order in a state that will made interventions disabled.
        /// situation that will disale interventions
        /// 1 - EXPIRED
        /// 2 - CANCELED
        /// 3 - PAID
        /// </summary>
        /// <returns><c>true</c>, si enabled, <c>false</c> sinon.</returns>
        public Boolean isInterventionEnabled()
        {
            var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            if (smartOrder == null)
            {
                // With no current order, interventions count as enabled.
                return true;
            }

            // Interventions are disabled only for Expired, Cancelled or Paid orders; every other
            // status enables them.
            return (smartOrder.status != OrderStatus.Expired && smartOrder.status != OrderStatus.Cancelled && smartOrder.status != OrderStatus.Paid);
        }
        #endregion

        #region état de vue

        /// <summary>
        /// Gets the interventions that should be visible to admins.
        /// </summary>
        /// <param name="interventionResults">Intervention results.</param>
        public List<AbstractInterventionResult> GetInterventionResults(List<AbstractInterventionResult> interventionResults = null)
        {
            // A list passed by the caller is used as given. With null, the current order's list is
            // used, or an empty list if there is no order.
            if (interventionResults == null)
            {
                SmartOrder smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
                if (smartOrder != null)
                {
                    interventionResults = smartOrder.interventionResults;
                }
                else
                {
                    interventionResults = new List<AbstractInterventionResult>();
                }
            }
            var retVal = new List<AbstractInterventionResult>();
            foreach (var interventionResult in interventionResults)
            {
                // Only triggered interventions reach the admin view.
                if (interventionResult.triggered)
                {
                    retVal.Add(interventionResult);
                }
            }
            // Sort with no comparer uses the element type's default comparison.
            retVal.Sort();
            return retVal;
        }

        /// <summary>
        /// this function will recall action handler 
        /// </summary>
        private void ExecuteRemoveItemsActionHandler(List<BarcodeParameters> barcodeParameters, Boolean removeAll, Action interventionApprovedCallback)
        {
            var modelinspector = SmartResolver.GetInstance<IInterventionModelInspector>();
            IRemoveMultipleItemsActionHandler actionHandler = SmartResolver.GetInstance<IRemoveMultipleItemsActionHandler>();
            SmartOrder smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // This needs a current order, because its id is read directly. The handler gets
            // removeItemsCallback so it can report ScanError.
            actionHandler.Initialize(smartOrder.id, barcodeParameters, removeAll, this.removeItemsCallback);
            ExecuteActionHandlerAsync(actionHandler, true, outcome =>
            {
                // Outcomes other than Success skip the caller's callback and the count update.
                if (outcome == ActionHandlerOutcome.Success)
                {
                    this.removeItemsCallback(outcome);
                    interventionApprovedCallback.Invoke();
                    SmartOrder smartOrderAfterAction = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
                    // The order is read again after removal so the count matches the updated
                    // order.
                    modelinspector.CalculateUnapprovedInterventionCount(smartOrderAfterAction);
                }
            });
        }

        protected void executeReleaseOrderActionHandler()
        {
            IReleaseOrderActionHandler actionHandler = SmartResolver.GetInstance<IReleaseOrderActionHandler>();
            SmartOrder smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            actionHandler.Initialize(smartOrder.id, false);
            ExecuteActionHandlerAsync(actionHandler, true, outcome =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    // The splash screen appears only after a successful release.
                    SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
                }
            });
        }

        private void removeItemsCallback(ActionHandlerOutcome outcome)
        {
            // A ScanError during removal leads to a release of the current order; other outcomes
            // do nothing here.
            if (outcome == ActionHandlerOutcome.ScanError)
            {
                this.executeReleaseOrderActionHandler();
            }

        }

        public void updateView()
        {
        }


        /// <summary>
        /// This explicit interface method forwards to the base method, so other components can run
        /// handlers through this view model with the same HUD and completion handling.
        /// </summary>
        void IExecuteActionHandlerDelegate.ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud, Action<ActionHandlerOutcome> completion)
        {
            this.ExecuteActionHandlerAsync(actionHandler, showHud, completion);
        }



        #endregion
    }
}
