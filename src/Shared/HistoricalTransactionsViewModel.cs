/*
 * Drives a screen listing a customer's past orders. On creation it resolves and initializes the
 * shared historical-orders inspector and copies the current order id, if there is one, into
 * OrderId. On start it fetches history only when the inspector holds none, so coming back to the
 * screen reuses orders already loaded. A missing customer id, or a successful fetch that leaves
 * the list empty, raises the no-history alert. GoBack clears the inspector before handing control
 * back through SignInCompleted(null).
 */
using System.Collections.Generic;

namespace Shared
{
    public class HistoricalTransactionsViewModel : MenuViewModel
    {
        public IHistoricalOrdersModelInspector historicalOrdersModelInspector { get; private set; }
        

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            historicalOrdersModelInspector = SmartResolver.GetInstance<IHistoricalOrdersModelInspector>();
            historicalOrdersModelInspector.Initialize();
            if(GetSmartOrder() != null)
            {
                OrderId = GetSmartOrder().id + "";
            }
        }

        public override void OnViewStart()
        {
            base.OnViewStart();

            // Skips the request when orders are already held; for example, a list of 3 orders from
            // an earlier visit is reused as is.
            if (!hasHistoricalOrders())
            {
                getHistoricalOrders();
            }
        }

        private void getHistoricalOrders()
        {
            var customerId = ShopperUtils.getCustomerId();
            // Without a customer id no request is made, and the alert is shown straight away.
            if(customerId == null)
            {
                showNoHistoryPopup();
                return;
            }
            var getHistoryActionHandler = SmartResolver.GetInstance<IGetHistoryActionHandler>();
            getHistoryActionHandler.Initialize(customerId);
            ExecuteActionHandlerAsync(getHistoryActionHandler, true, outcome => {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    // Only a successful outcome is checked here; the alert is raised when the
                    // inspector's list is null or has zero entries after the handler ran.
                    if (historicalOrdersModelInspector.HistoricalOrders == null || historicalOrdersModelInspector.HistoricalOrders.Count == 0)
                    {
                        showNoHistoryPopup();
                    }
                }
            });
        }

        private bool hasHistoricalOrders()
        {
            return historicalOrdersModelInspector.HistoricalOrders != null && historicalOrdersModelInspector.HistoricalOrders.Count > 0;
        }

        private void showNoHistoryPopup()
        {
            SmartPopup.Instance.Alert(new NoHistoricalOrdersSmartException());
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return noOrderComponents;
        }

        public void GoBack()
        {
            var localizationUtil = SmartResolver.GetInstance<ILocalizationUtil>();
            // Clearing first means the next OnViewStart finds no orders and fetches fresh ones.
            historicalOrdersModelInspector.Clear();
            localizationUtil.SignInCompleted(null);
        }
    }
}
