/*
 * Admin menu view model. Its navigation actions reset sampling, operator box and transaction state
 * before calling Navigate, and ReOrderMenu filters the requested components by the user's role,
 * store state and configuration. Before moving to orders or store selection, order headers, and
 * then store activities, are synced from the current order. The two protected lists hold candidate
 * components, and ReOrderMenu rebuilds any given list in its own fixed order.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public abstract class AdminMenuViewModel : MenuViewModel
    {
        /// <summary>
        /// ReOrderMenu tests only membership with Contains, so repeated entries and the order of
        /// entries here do not change its result. This set has no AdminStoreSelection, AdminOrders
        /// or AdminWaves.
        /// </summary>
        protected readonly List<MenuComponent> adminStoreSelectionComponents = new List<MenuComponent>
        {
            MenuComponent.AdminHeader,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Sampling,
            MenuComponent.ChangeServer,
            MenuComponent.ChangeServer,
            MenuComponent.ChangePassword,
            MenuComponent.SwitchScanner
        };

        /// <summary>
        /// The full admin set. ReOrderMenu still drops orders, waves and store selection unless the
        /// role and store checks pass.
        /// </summary>
        protected readonly List<MenuComponent> adminComponents = new List<MenuComponent>
        {
            MenuComponent.AdminHeader,
            MenuComponent.AdminStoreSelection,
            MenuComponent.AdminOrders,
            MenuComponent.AdminWaves,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Sampling,
            MenuComponent.ChangeServer,
            MenuComponent.ChangeServer,
            MenuComponent.ChangePassword,
            MenuComponent.SwitchScanner
        };

        public void GoOrders()
        {
            // Order headers are synced from the current order before any state below is reset.
            SyncOrderHeadersWithOrder();
            // The sampling manager may not be registered, hence the null-conditional call. The
            // other resolved services are dereferenced directly, so they must be registered.
            SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
            SmartResolver.GetInstance<IOperatorBoxModelInspector>().Clear();
            SmartResolver.GetInstance<ITransactionLifecycleManager>().ResetOperator();
            SmartNavigator.Instance.Navigate<AdminOrderListViewModel>(null);
        }

        public void GoWaves()
        {
            SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
            SmartResolver.GetInstance<IOperatorBoxModelInspector>().Clear();
            SmartResolver.GetInstance<ITransactionLifecycleManager>().ResetOperator();
            // Unlike GoOrders, this initializes the box list inspector before navigating to the
            // wave list.
            SmartResolver.GetInstance<IOperatorBoxListModelInspector>().Initialize();
            SmartNavigator.Instance.Navigate<OperatorBoxListViewModel>(null);
        }

        public void GoSampling()
        {
            // Reset runs before Initialize. Both are skipped when no sampling manager is
            // registered, and navigation is skipped when no sampling navigator is registered.
            var instance = SmartResolver.GetInstance<ISamplingLifecycleManager>();
            instance?.Reset();
            instance?.Initialize();
            SmartResolver.GetInstance<ISamplingNavigator>()?.NavigateToInitialView();
        }

        public void GoStoreSelection()
        {
            // Headers are synced first, because the store sync then reads the same order list.
            SyncOrderHeadersWithOrder();
            syncStoreWithOrderHeaders();
            SmartResolver.GetInstance<IAdminNavigatior>().NavigateToInitialView();
        }

        public void GoChangeServer()
        {
            SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
            SmartNavigator.Instance.Navigate<SettingsViewModel>(null);
        }

        /// <summary>
        /// Returns without syncing unless store activities exist, a store is selected and the order
        /// list is non-empty. Only then are the selected store id and the orders passed to the
        /// store activity inspector.
        /// </summary>
        protected void syncStoreWithOrderHeaders()
        {
            var instance = SmartResolver.GetInstance<IStoreActivityModelInspector>();
            if (instance.StoreActivities == null || instance.StoreActivities.Count == 0)
            {
                return;
            }

            var instance2 = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
            if (!instance2.IsStoreSelected())
            {
                return;
            }

            var instance3 = SmartResolver.GetInstance<IOrderListModelInspector>();
            if (instance3.Orders == null || instance3.Orders.Count == 0)
            {
                return;
            }

            instance.syncStoreWithOrderHeaders(instance2.StoreId, instance3.Orders);
        }

        public void SyncOrderHeadersWithOrder()
        {
            // Only admins and samplers sync. For them, an empty order list or a missing current
            // order also leaves the headers untouched.
            if (GetUserLifecycleManager().IsAdmin() || GetUserLifecycleManager().IsSampler())
            {
                var instance = SmartResolver.GetInstance<IOrderListModelInspector>();
                if (instance.Orders == null || instance.Orders.Count == 0)
                {
                    return;
                }

                var smartOrder = GetSmartOrder();
                if (smartOrder == null)
                {
                    return;
                }

                instance.SyncOrderHeadersWithOrder(smartOrder);
            }
        }

        public void showChangePasswordUserDialog()
        {
            SmartPopup.Instance.showChangePasswordDialog(executeChangePassword);
        }

        public void switchScannerComponent()
        {
            // Returns without reloading when no scanner chooser is registered. Otherwise the menu
            // reloads after the scanner type changes.
            var instance = SmartResolver.GetInstance<IScannerChooser>();
            if (instance == null)
            {
                return;
            }

            instance.changeScannerType();
            Reload();
        }

        /// <summary>
        /// Passed to the change-password dialog. The completion receives true only for the
        /// PasswordChanged outcome and false for any other outcome.
        /// </summary>
        private void executeChangePassword(ChangePasswordRequest request, Action<bool> completion)
        {
            var instance = SmartResolver.GetInstance<IChangePasswordActionHandler>();
            instance.Inititialize(request);
            ExecuteActionHandlerAsync(instance, true, delegate(ActionHandlerOutcome outcome)
            {
                completion?.Invoke(outcome == ActionHandlerOutcome.PasswordChanged);
            });
        }

        public override void ReOrderMenu(List<MenuComponent> newComponnents)
        {
            // Admin implies supervisor and sampler rights, so an admin passes every role check
            // below.
            var userLifecycleManager = GetUserLifecycleManager();
            var isUserAdmin = userLifecycleManager.IsAdmin();
            var isUserSupervisor = isUserAdmin || userLifecycleManager.IsSupervisor();
            var isSampler = isUserAdmin || userLifecycleManager.IsSampler();
            var isStoreSelected = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().IsStoreSelected();
            var flag = SmartResolver.GetInstance<IConfigurationFlag>().supportsMultipleCurrencies();
            var list = new List<MenuComponent>();
            // Components are appended in this fixed order, whatever their order in newComponnents.
            // The non-short-circuit & evaluates every operand, but apart from Contains they are
            // all booleans already computed.
            if (newComponnents.Contains(MenuComponent.AdminHeader))
            {
                list.Add(MenuComponent.AdminHeader);
            }

            if (newComponnents.Contains(MenuComponent.AdminOrders) & isUserSupervisor & isStoreSelected)
            {
                list.Add(MenuComponent.AdminOrders);
            }

            if (newComponnents.Contains(MenuComponent.AdminWaves) & isUserSupervisor & isStoreSelected)
            {
                list.Add(MenuComponent.AdminWaves);
            }

            if (newComponnents.Contains(MenuComponent.Language))
            {
                list.Add(MenuComponent.Language);
            }

            if (newComponnents.Contains(MenuComponent.Currency) & flag)
            {
                list.Add(MenuComponent.Currency);
            }

            // Because of &&, the sampling navigator is resolved only when Sampling is requested
            // and the user is a sampler. Sampling is dropped when no navigator is registered.
            if (newComponnents.Contains(MenuComponent.Sampling) & isSampler &&
                SmartResolver.GetInstance<ISamplingNavigator>() != null)
            {
                list.Add(MenuComponent.Sampling);
            }

            // Store selection is offered only to supervisors or admins, and only when the store
            // activity inspector reports more than one store.
            var hasMultipleStores = SmartResolver.GetInstance<IStoreActivityModelInspector>().HasMultipleStores();
            if (newComponnents.Contains(MenuComponent.AdminStoreSelection) & isUserSupervisor & hasMultipleStores)
            {
                list.Add(MenuComponent.AdminStoreSelection);
            }

            if (newComponnents.Contains(MenuComponent.ChangeServer) & isUserAdmin)
            {
                list.Add(MenuComponent.ChangeServer);
            }

            if (newComponnents.Contains(MenuComponent.ChangePassword))
            {
                list.Add(MenuComponent.ChangePassword);
            }

            if (newComponnents.Contains(MenuComponent.SwitchScanner) &&
                GetUnmutableAttributes().showSwitchScannerMenuComponent)
            {
                list.Add(MenuComponent.SwitchScanner);
            }

            // Example: take a supervisor who is neither admin nor sampler, with a store selected,
            // one store, a single currency and the scanner attribute off. Given adminComponents,
            // this yields AdminHeader, AdminOrders, AdminWaves, Language and ChangePassword. If
            // nothing qualifies, the base implementation gets the original list.
            if (list.Count > 0)
            {
                setComponnents(list);
                return;
            }

            base.ReOrderMenu(newComponnents);
        }
    }
}
