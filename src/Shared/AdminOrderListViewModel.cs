/*
 * Drives the admin order list screen. On creation it resolves the shared order-list and
 * selected-store state holders and applies the default status filters once. On each start it
 * fetches the store's orders through a newly resolved action handler. A barcode written by the
 * scan screen turns on the cart filter, and if that fetch does not return GetOrderListOk, the
 * barcode and filter are reset. Leaving the screen cancels any running fetch and clears order-list
 * state before going to store selection or sign-out. Picking an order cancels the fetch and seeds
 * the selected-order state before opening order details.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class AdminOrderListViewModel: AdminMenuViewModel
    {
        /// <summary>
        /// Resolved in OnViewCreate; SearchString, StoreName and the fetch all dereference it, so
        /// they depend on that call having run.
        /// </summary>
        public IOrderListModelInspector orderListModelInspector { get; private set; }
        
        /// <summary>
        /// Also resolved in OnViewCreate; supplies the store id for every fetch and the name shown
        /// by StoreName.
        /// </summary>
        public ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector;
        
        /// <summary>
        /// Holds a handler only while a fetch is running: set when a fetch starts and cleared in
        /// its outcome callback, so the Cancel calls in GoBack and updateSelectedModelInspector act
        /// only on an in-flight fetch.
        /// </summary>
        private IOrderListActionHandler getOrderListActionHandler;

        public string SearchString
        {
            // Returns the last text passed to the inspector's Filter(string); nothing is stored
            // here.
            get => orderListModelInspector.getSearchTerm();
            set
            {
                // Narrows the inspector's filtered orders by id text; the inspector decides
                // whether to narrow current results or start again from the status-filtered set.
                orderListModelInspector.Filter(value);
            }
        }

        public string StoreName
        {
            get
            {
                List<StoreActivity> storeActivities = SmartResolver.GetInstance<IStoreActivityModelInspector>().StoreActivities;
                // The name is shown only when there is more than one store activity; with one or
                // none the header gets an empty string.
                if (storeActivities.Count > 1)
                {
                    return selectedStoreActivityModelInspector.StoreName;
                }

                return "";
            }
        }

        public override void OnViewCreate()
        {
            base.OnViewCreate(); 
            this.orderListModelInspector = SmartResolver.GetInstance<IOrderListModelInspector>();
            this.selectedStoreActivityModelInspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
            
            // Applies the data source's filters only when no partial status filter is already in
            // effect, so a user's choice survives the view being created again.
            InitializeOrderFilters(); // Initialize filters
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            // The single silent flag becomes both the background and the silent argument below.
            var silent = false;
            // A barcode with the cart filter still off means this start follows a scan: the filter
            // is turned on and the fetch runs in the foreground.
            if ((this.orderListModelInspector.isCartFilterSelected == false) &&
                String.IsNullOrEmpty(orderListModelInspector.cartBarcode) == false)
            {
                this.orderListModelInspector.isCartFilterSelected = true;
            }
            else
            {
                // Otherwise cached orders mean a silent background refresh, for example 3 cached
                // orders gives silent = true; a null or empty list fetches in the foreground.
                if ((this.orderListModelInspector.Orders != null) &&
                    (this.orderListModelInspector.Orders.Count != 0))
                {
                    silent = true;
                }
            }

            ExcecuteGetOrderListActionHandler(silent, silent);
        }
        
        public void Refresh(Action completion)
        {
            // Runs as a background fetch without asking the handler to be silent; completion is
            // invoked from the outcome callback whatever the outcome.
            ExcecuteGetOrderListActionHandler(true, false, completion);
        }

        public void ScanCartButtonClicked()
        {
            // The button toggles. With a cart filter active it drops the barcode and flag and
            // reloads the full list in the foreground; otherwise it opens the scan screen.
            if (orderListModelInspector.isCartFilterSelected)
            {
                orderListModelInspector.cartBarcode = null;
                orderListModelInspector.isCartFilterSelected = false;
                ExcecuteGetOrderListActionHandler(false, false);
            }
            else
            {
                GoScanCart();
            }
        }

        private void ExcecuteGetOrderListActionHandler(bool background, bool silent, Action completion = null)
        {
            // A new handler is resolved for every call and initialized with the store id and the
            // current barcode, which is null when no cart filter applies. The barcode at call time
            // therefore decides whether the fetch is cart-restricted.
            this.getOrderListActionHandler = SmartResolver.GetInstance<IOrderListActionHandler>();
            getOrderListActionHandler.Initialize(selectedStoreActivityModelInspector.StoreId, orderListModelInspector.cartBarcode, silent);

            // The foreground flag is true only when neither background nor silent is set:
            // OnViewStart with silent false passes true, while Refresh passes false.
            ExecuteActionHandlerAsync(getOrderListActionHandler, (!background && !silent), (outcome) => {
                // While the cart filter is on, any outcome other than GetOrderListOk drops the
                // barcode and the filter, so the next fetch returns the full list.
                if ((this.orderListModelInspector.isCartFilterSelected) && (outcome != ActionHandlerOutcome.GetOrderListOk))
                {
                    // it did not find order with that Cart
                    // reset cart
                    orderListModelInspector.cartBarcode = null;
                    orderListModelInspector.isCartFilterSelected = false;
                }

                // completion runs before the handler reference is released.
                completion?.Invoke();
                this.getOrderListActionHandler = null;
                return;
            });
        }
        
        private void GoScanCart()
        {
            SmartNavigator.Instance.Navigate<AdminScanCartViewModel>();
        }

        public void GoBack()
        {
            // Any in-flight fetch is cancelled before the order-list state is cleared.
            getOrderListActionHandler?.Cancel();
            this.syncStoreWithOrderHeaders();
            // Clearing resets orders, filters, search text and barcode. The next store therefore
            // starts empty, and because the partial-filter flag is reset, OnViewCreate applies the
            // default filters again.
            orderListModelInspector.Clear();
            var storeActivityModelInspector = SmartResolver.GetInstance<IStoreActivityModelInspector>();
            // With several stores, back leads to store selection; with a single store, back signs
            // out of admin.
            if (storeActivityModelInspector.HasMultipleStores())
            {
                SmartNavigator.Instance.Navigate<AdminStoreSelectionViewModel>();
            }
            else
            {
                // this is single store activity, we have already done a get store activity
                // no need to do get store activities,
                GoAdminSignOut();
            }
        }

        private void InitializeOrderFilters()
        {
            // The flag is true only when some but not all filters are checked. An all-checked or
            // none-checked state therefore gets the data source's filters again.
            if (orderListModelInspector.isFilterOptionSelected) // this should be initialized only once
            {
                return;
            }
            var orderFilterViewDataSource = SmartResolver.GetInstance<IOrderFilterViewDataSource>();
            orderListModelInspector.Filter(orderFilterViewDataSource.GetFilters());
        }

        public void orderSelected(OrderHeaderType order)
        {
            updateSelectedModelInspector(order);
        }


        public override List<MenuComponent> getMenuComponents()
        {
            return adminComponents;
        }

        private void updateSelectedModelInspector(OrderHeaderType order)
        {
            // Stops any running fetch before the screen switches to order details.
            getOrderListActionHandler?.Cancel();
            var selectedOrderHeaderModelInspector = SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>();
            // The selected-order state is initialized, then given this order's id and the Status
            // tab, before the order page that reads it is opened.
            selectedOrderHeaderModelInspector.Initialize();
            selectedOrderHeaderModelInspector.OrderId = order.id;
            selectedOrderHeaderModelInspector.selectedTab = AdminOrderDetailsIndex.Status;
            
            SmartNavigator.Instance.Navigate<AdminOrderPageViewModel>();
            
        }
    }
}
