/*
 * Validates the active order for one cart and routes the user by the result. GoVerifyCart rejects
 * an order with no items. Otherwise it configures the resolved order-validate action handler with
 * the order id, the scanned wave barcode and the cart number, runs it, and lets
 * validateOrderCallback act on the outcome. The callback raises the basket-error popup, navigates
 * to interventions, calls the overridable orderNotYetValidated hook, or continues through
 * checkErrors and moveForeward to split bill, payment options or an EWPS view. The validated-cart
 * count is saved to and restored from view-model attributes.
 */
using System.Collections.Generic;
using MvvmCross.Commands;

namespace Shared
{
    public class BaseVerifyCartViewModel : MenuViewModel
    {
        /// <summary>
        /// Write and Read use this same key, so the stored count round-trips only through it.
        /// </summary>
        static readonly string VALIDATED_CARTS_COUNT = "validatedCartCount";

        private bool _showBasketCalculationErrorPopup;

        public IOrderValidateModelInspector orderValidateModelInspector { get; private set; }

        ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public bool ShowBasketCalculationErrorPopup
        {
            get => _showBasketCalculationErrorPopup;
            set
            {
                _showBasketCalculationErrorPopup = value;
                RaisePropertyChanged(() => ShowBasketCalculationErrorPopup);
            }
        }

        /// <summary>
        /// Both are set by GoVerifyCart and read later, when the handler is built and when its
        /// outcome arrives, so they always reflect the latest call.
        /// </summary>
        private bool silentActionHandlers;
        private int cartNumber;
        public bool Finished;

        public BaseVerifyCartViewModel()
        {
        }

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            // The inspector is resolved here, not at construction, so WriteViewModelAttributes and
            // ReadViewModelAttributes depend on OnViewCreate having run first.
            orderValidateModelInspector = SmartResolver.GetInstance<IOrderValidateModelInspector>();
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);

            viewModelAttributesMediator.PutInt(VALIDATED_CARTS_COUNT, orderValidateModelInspector.CartsValidated);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);

            // The inspector's setter ignores a count at or above the order's cart count. A
            // restored value therefore takes effect only if the order still has more carts than
            // that.
            orderValidateModelInspector.CartsValidated = viewModelAttributesMediator.GetInt(VALIDATED_CARTS_COUNT);
        }

        /// <summary>
        /// cartNumber defaults to 1 and is handed to the handler as given. silent is passed
        /// inverted as the second argument to ExecuteActionHandlerAsync.
        /// </summary>
        public void GoVerifyCart(bool silent, int cartNumber = 1)
        {
            this.cartNumber = cartNumber;
            this.silentActionHandlers = silent;
            var order = GetSmartOrder();

            // An order without items never reaches the handler: the error is shown and Finished
            // stays unchanged.
            if (order.items.Count == 0)
            {
                SmartException exception = new SmartException(SmartException.OrderHasNoItemsExceptionCode, ExceptionLevel.Error);
                ShowErrorWithMessage(exception);
                return;
            }

            ExcecuteOrderValidateActionHandler();
        }

        private void ExcecuteOrderValidateActionHandler()
        {
            IOrderValidateActionHandler orderValidateActionHandler = SmartResolver.GetInstance<IOrderValidateActionHandler>();
            string scannedWaveBarcode = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetScannedWaveBarcode();

            // The same callback is given to both Initialize and ExecuteActionHandlerAsync. Handler
            // errors go to ShowErrorWithMessage, which subclasses can override.
            orderValidateActionHandler.Initialize(GetSmartOrder().id, scannedWaveBarcode, cartNumber, validateOrderCallback, smartException =>
                {
                    ShowErrorWithMessage(smartException);
                }
            );
            ExecuteActionHandlerAsync(orderValidateActionHandler, !silentActionHandlers, validateOrderCallback);
        }

        private void validateOrderCallback(ActionHandlerOutcome outcome)
        {
            Finished = true;

            // Outcomes not listed here, such as Canceled, change nothing beyond setting Finished.
            switch (outcome)
            {
                case ActionHandlerOutcome.ItemsErrors:
                    //there is a problem with the eligible items count
                    ShowBasketCalculationErrorPopup = true;
                    break;

                case ActionHandlerOutcome.UnapprovedInterventions:
                    SmartNavigator.Instance.Navigate<UnApprovedInterventionsViewModel>();
                    break;

                case ActionHandlerOutcome.OrderNotYetValidated:
                    // The base hook does nothing, so each subclass decides what an unvalidated
                    // order means for the given cart number.
                    orderNotYetValidated(cartNumber);
                    break;

                //validated
                case ActionHandlerOutcome.OrderAlreadyPushed:
                case ActionHandlerOutcome.OrderValidateSuccess:
                case ActionHandlerOutcome.OrderValidateCompletedWithWarnings:
                    checkErrors(outcome);
                    break;
            }
        }

        /// <summary>
        /// Only success, success with warnings and already-pushed outcomes move forward; any other
        /// outcome apart from Canceled is shown as a timeout.
        /// </summary>
        private void checkErrors(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.Canceled)
                return;

            if (outcome != ActionHandlerOutcome.OrderValidateSuccess &&
                outcome != ActionHandlerOutcome.OrderValidateCompletedWithWarnings &&
                outcome != ActionHandlerOutcome.OrderAlreadyPushed)
            {
                ShowErrorWithMessage(new TimeOutSmartException());
                return;
            }


            // Item errors still stop an accepted order here: any error raises the popup instead of
            // moving on, and a null list counts as no errors.
            var order = GetSmartOrder();
            if (order.itemErrors == null || order.itemErrors.Count == 0)
            {
                moveForeward();
                return;
            }

            //there are item errors to notify the user
            //the user will have the option to cancel the transaction
            ShowBasketCalculationErrorPopup = true;
        }

        private void moveForeward()
        {
            var order = GetSmartOrder();
            // A successful last validation goes to split bill or to payment options, depending on
            // the transaction's SplitBill flag. An unsuccessful one goes to an EWPS view.
            if (order.validation.lastValidation.isSuccessfull)
            {
                if (transactionLifecycleManager.SplitBill)
                {
                    SmartNavigator.Instance.Navigate<SplitBillViewModel>();
                }
                else
                {
                    // go to payment option
                    SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
                }
            }
            else
            {
                // go to EWPS
                var possibleMissingItems = order.validation.lastValidation.possibleMissingItems;
                var possibleMissingCategories = order.validation.lastValidation.possibleMissingCategories;

                // Null and empty lists both count as absent. EwpsAndGuessViewModel is chosen when
                // either list has at least one entry.
                bool hasPossibleMissingItems = possibleMissingItems != null && possibleMissingItems.Count > 0;
                bool hasPossibleMissingCategories = possibleMissingCategories != null && possibleMissingCategories.Count > 0;

                if (hasPossibleMissingItems || hasPossibleMissingCategories)
                {
                    SmartNavigator.Instance.Navigate<EwpsAndGuessViewModel>();
                }
                else
                {
                    SmartNavigator.Instance.Navigate<EwpsViewModel>();
                }
            }
        }

        public virtual void orderNotYetValidated(int cartNumber)
        {
        }

        /// <summary>
        /// The base class shows a plain alert. VerifyCartViewModel overrides this to also clear the
        /// scanned wave barcode and navigate back.
        /// </summary>
        protected virtual void ShowErrorWithMessage(SmartException exception)
        {
            SmartPopup.Instance.Alert(exception);
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return orderExistsComponents;
        }
    }
}
