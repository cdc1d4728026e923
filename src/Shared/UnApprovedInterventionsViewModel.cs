/*
 * Screen shown while an order has unapproved interventions. It shows the order total, and
 * CheckIntervention reruns the order lookup for this device. When every intervention is
 * untriggered, approved or not requiring approval, it moves to the next checkout step, chosen from
 * the order status and the last validation. The view is refreshed after each lookup, whatever the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.MivaLin.Model;
using Java.IO;
using MvvmCross.Commands;

namespace Shared
{
    public class UnApprovedInterventionsViewModel : BaseCheckoutViewModel
    {
        private double _price = 0;
        /// <summary>
        /// Resolved once at construction; orderHasItems resolves the manager again instead of using
        /// this field.
        /// </summary>
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public override void OnViewStart()
        {
            base.OnViewStart();

            updateView();
        }

        private void updateView()
        {
            // Refreshes only while the app user is active; the price is read from the order and
            // all bindings are raised again on the main thread.
            if (CheckAppUserIsActive(GetType().Name))
            {
                InvokeOnMainThread(() =>
                {
                    _price = GetSmartOrder().totalPrice;
                    RaiseAllPropertiesChanged();
                }, true);
            }
        }

        public string Price
        {
            // Shown rounded to two decimals in current-culture format, while the stored value
            // keeps full precision.
            get { return Math.Round(_price, 2).ToString(); }
            set
            {
                // Parses with the current culture and writes the value back to the order's
                // totalPrice; a non-numeric string throws FormatException.
                _price = double.Parse(value);
                GetSmartOrder().totalPrice = _price;
                RaisePropertyChanged(() => Price);
            }
        }

        public void CheckIntervention()
        {
            ExecuteOrderlookupActionHandler(null, DeviceUtils.getId(), false, callback, true);
        }

        private void callback(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.OrderLookupComplete)
            {
                // All is true on an empty list, so an order with no intervention results moves on.
                if (GetSmartOrder().interventionResults.All(ir => !ir.triggered || ir.approved || !ir.approvalRequired))
                {
                    moveForeward();
                }
            }

            updateView();
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return unApprovedInterventionComponents;
        }

        private void moveForeward()
        {
            SmartOrder order = GetSmartOrder();
            // For Validated, Locked and Pending orders the last validation decides: success leads
            // to payment, and failure leads to a missing-items screen.
            if(order.status == OrderStatus.Validated || order.status == OrderStatus.Locked || order.status == OrderStatus.Pending)
            {
                if (order.validation.lastValidation.isSuccessfull)
                {
                    // When split bill is on, the split screen comes first; otherwise payment
                    // options are handled right away.
                    if (transactionLifecycleManager.SplitBill)
                    {
                        SmartNavigator.Instance.Navigate<SplitBillViewModel>();
                        return;
                    }

                    SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
                }
                else
                {
                    List<GuessedItem> possibleMissingItems = order.validation.lastValidation.possibleMissingItems;
                    List<GuessedCategory> possibleMissingCategories = order.validation.lastValidation.possibleMissingCategories;
                    // Null and empty lists both count as none; either guessed items or guessed
                    // categories choose the guess variant of the screen.
                    bool hasItems = possibleMissingItems != null && possibleMissingItems.Count > 0;
                    bool hasDepartments = possibleMissingCategories != null && possibleMissingCategories.Count > 0;

                    if (hasItems || hasDepartments)
                    {
                        SmartNavigator.Instance.Navigate<EwpsAndGuessViewModel>();
                    }
                    else
                    {
                        SmartNavigator.Instance.Navigate<EwpsViewModel>();
                    }
                }
            }
            else if (order.status == OrderStatus.Active && orderHasItems())
            {
                SmartNavigator.Instance.Navigate<GoToCheckoutViewModel>();
            }
            else
            {
                SmartResolver.GetInstance<ILocalizationUtil>().SignInCompleted(null);
            }
        }

        private bool orderHasItems()
        {
            SmartOrder order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // All three must hold: an order with items but a total price of 0 gives false.
            return order.items.Count > 0 && order.totalItems > 0 && order.totalPrice > 0;
        }
    }
}
