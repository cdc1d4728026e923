/*
 * Routes a shopper after sign-in or a cart scan. Without carts the shopper goes to the cart-scan
 * screen; otherwise navigation continues directly or only after the customer is validated through
 * the supplied executor. A successful validation ends in NavigateWithActiveOrder, an incompatible
 * EULA runs the approval flow and then restarts from DidScanCart, and any other outcome resumes
 * the scanner. The helper supplies the cart, member-card and navigation checks.
 */
using System;

namespace Shared
{
    public class LocalizationUtil : ILocalizationUtil
    {
        private readonly LocalizetionHelper helper = new LocalizetionHelper();


        public void SignInCompleted(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null)
        {
            // Without carts the shopper must scan one first. With a member card, or with no executor
            // to run the check (as in DidScanCart), no validation is run.
            if (helper.hasCarts())
            {
                if (helper.hasMemberCard() || executeActionHandlerAsync == null)
                {
                    NavigateWithActiveOrder(false, executeActionHandlerAsync);
                }
                else
                {
                    executeValidateCustomerActionHandler(DeviceUtils.getUuid(), executeActionHandlerAsync);
                }
            }
            else
            {
                SmartNavigator.Instance.Navigate<ScanCartViewModel>();
            }
        }

        public void DidScanCart(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null)
        {
            if (executeActionHandlerAsync != null)
            {
                executeValidateCustomerActionHandler(DeviceUtils.getUuid(), executeActionHandlerAsync);
                return;
            }

            NavigateWithActiveOrder(false, executeActionHandlerAsync);
        }

        public void NavigateWithActiveOrder(bool shouldDelayScanner = false, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null)
        {
            // moveForeward reports whether it navigated; the main screen opens only when it did
            // not.
            if (!helper.moveForeward())
            {
                helper.goToMainViewModel(shouldDelayScanner);
            }
        }

        private void executeValidateCustomerActionHandler(string customerId, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync)
        {
            ICustomerCardDataModelInspector modelInspector = SmartResolver.GetInstance<ICustomerCardDataModelInspector>();

            IValidateCustomerActionHandler actionHandler = SmartResolver.GetInstance<IValidateCustomerActionHandler>();
            // The customer id passed in is the device UUID (see both callers); the card contract
            // JSON is null when no inspector is registered.
            actionHandler.Initialize(customerId, DeviceUtils.getId().Value, modelInspector?.customerCardContractJson, null);

            executeActionHandlerAsync(actionHandler, true, outcome =>
            {
                if (outcome == ActionHandlerOutcome.IncompitbleEulaVersion)
                {
                    new ApproveEulaExecuter().Execute(customerId, executeActionHandlerAsync, (confirm) =>
                    {
                        // Runs again after the approval flow, whatever confirm holds, so
                        // validation repeats with the stored card data still present.
                        DidScanCart(executeActionHandlerAsync);
                    });
                }
                else
                {
                    // Card data is cleared only outside the EULA case, so the retry above can
                    // still send it.
                    modelInspector?.clear();
                    if (outcome == ActionHandlerOutcome.Success)
                    {
                        NavigateWithActiveOrder();
                    }
                    else
                    {
                        // On failure the current screen stays and the scanner is resumed with
                        // false.
                        SmartResolver.GetInstance<IScannerManager>().Resume(false);
                    }
                }
            });

        }

    }

}
