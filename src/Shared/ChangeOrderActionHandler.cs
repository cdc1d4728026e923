/*
 * Base for handlers that change an order. It holds a warning callback for subclasses and resolves
 * the transaction lifecycle manager when an instance is constructed. Order warnings are turned
 * into either an applied change or a user confirmation. Subclasses pass successCallback to their
 * service agents and override it to store the returned order and set outcome. When a warning
 * reaches ReportWarning, that same callback applies the order and shopper carried by the warning.
 */
using System;
using Newtonsoft.Json;

namespace Shared
{
    public abstract class ChangeOrderActionHandler : ActionHandlerBase
    {
        /// <summary>
        /// Set by subclass Initialize methods. It may stay null, hence the null-conditional calls
        /// below.
        /// </summary>
        protected System.Action<ActionHandlerOutcome> warningCallback;
        protected ITransactionLifecycleManager transactionLifecycleManager =
            SmartResolver.GetInstance<ITransactionLifecycleManager>();

        protected override void ReportError(SmartException smartException)
        {
            base.ReportError(smartException);
        }

        /// <summary>
        /// Only OrderSmartWarning carries an order and a shopper to apply, so any other warning
        /// goes to the base handling.
        /// </summary>
        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (smartWarning is OrderSmartWarning)
            {
                // A flag stored under the warning code, read from additional attributes. When it
                // is true, the change is applied without asking the user again.
                var warningInAttributes = AppManager.instance.GetBoolFromAdditionalAttributes(smartWarning.code.ToString() ?? "") ;

                var orderSmartWarning = smartWarning as OrderSmartWarning;
                var smartOrder = orderSmartWarning.smartOrder;
                var shopper = orderSmartWarning.shopper;
                // A confirmation is shown only for Approve-level warnings whose code is not yet
                // flagged. Every other order warning is applied silently.
                if (!warningInAttributes && smartWarning.level == ExceptionLevel.Approve)
                {
                    SmartPopup.Instance.Confirm(smartWarning, null , confirm => {
                        if(confirm) {
                            // Applies the order first, so a subclass callback has set outcome
                            // before warningCallback reads it. In OrderSyncActionHandler, for
                            // example, warningCallback then receives Success.
                            successCallback(smartOrder, shopper);
                            warningCallback?.Invoke(outcome);
                            // Records true under the same code key that the check above reads.
                            AppManager.instance.AddObjectToAdditionalAttributes(smartWarning.code.ToString() ?? "", true);
                        }
                        else {
                            // A declined warning is reported as ScanError, and no order change is
                            // applied.
                            warningCallback?.Invoke(ActionHandlerOutcome.ScanError);
                        }
                    });
                }
                else {
                    successCallback(smartOrder, shopper);
                }
            }
            else {
                base.ReportWarning(smartWarning);
            }
        }

        /// <summary>
        /// The default only stores the shopper. Overrides call this first and then store the order.
        /// </summary>
        protected virtual void successCallback(SmartOrder order, Shopper shopper)
        {
            transactionLifecycleManager.SetShopper(shopper);
        }
    }
}
