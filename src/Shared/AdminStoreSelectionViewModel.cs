/*
 * Drives the admin store selection screen. On start it fetches the current operator's store
 * activities, in the foreground only when no stores are cached. When the fetch reports a single
 * store, that store is selected automatically. Selecting a store cancels any running fetch, fills
 * the shared selected-store state and opens the order list. Going back cancels the fetch and exits
 * admin.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    public class AdminStoreSelectionViewModel: AdminMenuViewModel
    {
        public IStoreActivityModelInspector storeActivityModelInspector { get; private set; }
        
        private ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector;
        /// <summary>
        /// Set only while a fetch is running; the outcome callback clears it first.
        /// </summary>
        private IGetStoreActivetiesActionHandler getStoreActivetiesActionHandler;
        
        public override void OnViewCreate()
        {
            base.OnViewCreate(); 
            storeActivityModelInspector = SmartResolver.GetInstance<IStoreActivityModelInspector>();
            selectedStoreActivityModelInspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();

            var silent = false;
            // Cached stores mean a silent background refresh; an empty list fetches in the
            // foreground.
            if (storeActivityModelInspector.HasStores())
            {
                silent = true;
            }
            
            ExcecuteGetStoreActivetiesCommandHandler(silent, silent);
        }
        
        public string GetSearchTerm()
        {
            return this.storeActivityModelInspector.getSearchTerm();
        }

        public void GoBack()
        {
            getStoreActivetiesActionHandler?.Cancel();
            SmartResolver.GetInstance<IAdminNavigatior>().ExitAdmin();
        }
        
        private void ExcecuteGetStoreActivetiesCommandHandler(bool background, bool silent)
        {
            getStoreActivetiesActionHandler = SmartResolver.GetInstance<IGetStoreActivetiesActionHandler>();
            var userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
            // Value is read without a check, so an operator id has to be present before this
            // screen starts.
            getStoreActivetiesActionHandler.Initialize(userLifecycleManager.GetOpertorId().Value, silent, true);
            // Foreground only when neither silent nor background is set.
            ExecuteActionHandlerAsync(getStoreActivetiesActionHandler, !silent && !background, getStoreActivitiesCallback);
        }

        public void Refresh()
        {
            // A background fetch that does not ask the handler to be silent.
            ExcecuteGetStoreActivetiesCommandHandler(true, false);
        }
        
        public string SearchString
        {        
            // The getter always yields an empty string; the current term is read through
            // GetSearchTerm.
            get => ""; set
            {
                storeActivityModelInspector.Filter(value);
            }
        }

        public void storeSelected(StoreActivity storeActivity)
        {
            // The running fetch is cancelled, then the selected-store state is initialized before
            // the store's name, id, ordering flag and configuration are written into it.
            getStoreActivetiesActionHandler?.Cancel();
            selectedStoreActivityModelInspector.Initialize();
            selectedStoreActivityModelInspector.StoreName = storeActivity.store.name;
            selectedStoreActivityModelInspector.StoreId = storeActivity.store.id;
            selectedStoreActivityModelInspector.IsOrderingInActive = storeActivity.store.isOrderingInactive; 
            // The configuration is kept for later reads through GetSelectedBUConfiguration.
            selectedStoreActivityModelInspector.SetSelectedBUConfiguration(storeActivity.store.configuration);
            
            SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }

        public void getStoreActivitiesCallback(ActionHandlerOutcome outcome)
        {
            // Cleared on every outcome, so a later Cancel never targets a finished handler.
            getStoreActivetiesActionHandler = null;
            
            // Only the single-store outcome auto-selects; any other outcome leaves the list for
            // the user.
            if (outcome != ActionHandlerOutcome.GetStoreActivitySingleStore)
            {
                return;
            }

            var storeActivityModelInspector = SmartResolver.GetInstance<IStoreActivityModelInspector>();
            // On that outcome the first entry of the shared list is taken as the one store and
            // selected as if tapped.
            var store = storeActivityModelInspector.StoreActivities[0];
            storeSelected(store);
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return adminStoreSelectionComponents;
        }

       
    }
}
