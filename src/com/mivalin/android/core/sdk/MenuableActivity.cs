using System;
using System.Linq;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// A screen with the side menu. The screen's layout goes into a drawer that also holds the
    /// menu list; the menu shows the components its MenuViewModel gives and a tapped row runs the
    /// matching view-model action. The top bar's menu button (id menuLayout) or openMenu() opens
    /// it; back or a tapped row closes it.
    /// </summary>
    public abstract class MenuableActivity<TViewModel> : BaseView<TViewModel> where TViewModel : BaseViewModel
    {
        protected DrawerLayout drawerLayout;
        protected ListView menuListView;
        private ViewGroup content;
        private MenuListAdapter menuAdapter;
        private bool menuOpened;

        protected abstract int getContentView();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var content = LayoutInflater.Inflate(getContentView(), null);
            this.content = content as ViewGroup;
            drawerLayout = content as DrawerLayout ?? content.FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            var ownDrawer = drawerLayout == null;
            if (ownDrawer)
            {
                drawerLayout = new DrawerLayout(this);
                drawerLayout.AddView(content);
            }
            menuListView = new ListView(this) { Visibility = ViewStates.Gone };
            drawerLayout.AddView(menuListView);
            SetContentView(ownDrawer ? drawerLayout : content);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            var menuButton = FindViewById(Resource.Id.menuLayout);
            if (menuButton == null)
            {
                // A bar without its menu button gets one beside the menu separator (or at the top).
                menuButton = new ImageView(this) { Id = Resource.Id.menuLayout };
                var bar = FindViewById(Resource.Id.separatorMenu)?.Parent as ViewGroup ?? content ?? drawerLayout;
                bar.AddView(menuButton, 0);
            }
            safeClickImposer.Impose(menuButton, openMenu);
        }

        /// <summary>
        /// Rebuilds the rows from the view model and shows the menu.
        /// </summary>
        public void openMenu()
        {
            var menuViewModel = ViewModel as MenuViewModel;
            if (menuViewModel == null || menuOpened)
            {
                return;
            }
            CloseKeyboard();
            menuViewModel.ReOrderMenu(menuViewModel.getMenuComponents());
            menuAdapter = new MenuListAdapter(menuViewModel.components, this);
            menuAdapter.RowClicked += onMenuRowClicked;
            menuAdapter.LanguageSelected += onLanguageSelected;
            menuAdapter.CurrencySelected += onCurrencySelected;
            menuAdapter.adminSignOutClickListener = () => runAfterClosing(menuViewModel.GoAdminSignOut);
            menuListView.Adapter = menuAdapter;
            menuListView.OnItemClickListener = menuAdapter;
            menuListView.Visibility = ViewStates.Visible;
            menuOpened = true;
            OnDrawerOpened(menuListView);
        }

        public void closeMenu()
        {
            if (!menuOpened)
            {
                return;
            }
            menuOpened = false;
            menuListView.Visibility = ViewStates.Gone;
            OnDrawerClosed(menuListView);
        }

        public virtual void OnDrawerOpened(View drawerView)
        {
        }

        public virtual void OnDrawerClosed(View drawerView)
        {
        }

        /// <summary>
        /// Screens where the user is already an operator return false, so the menu header does
        /// not offer the admin login.
        /// </summary>
        protected virtual bool CanShowAdminLogin()
        {
            return true;
        }

        /// <summary>
        /// Back first closes an open menu.
        /// </summary>
        protected override bool onInterceptBackNavigation()
        {
            if (menuOpened)
            {
                closeMenu();
                return false;
            }
            return true;
        }

        private void runAfterClosing(Action action)
        {
            closeMenu();
            action?.Invoke();
        }

        /// <summary>
        /// Runs the view-model action of the tapped row. The transaction row at the top of the
        /// menu is the entry to the admin login.
        /// </summary>
        private void onMenuRowClicked(object sender, MenuComponent component)
        {
            var vm = ViewModel as MenuViewModel;
            var admin = vm as AdminMenuViewModel;
            Action action = null;
            switch (component)
            {
                case MenuComponent.Transaction:
                    if (CanShowAdminLogin() && !vm.GetUserLifecycleManager().IsAdmin())
                        action = vm.PromptAdminLogin;
                    break;
                case MenuComponent.Cart:
                    if (vm.GetAppConfiguration().userFlowConfiguration.allowMultipleCarts)
                        action = vm.AddMultipleCarts;
                    else
                        action = () => vm.AddCart.Execute(null);
                    break;
                case MenuComponent.EditOwnedBags: action = vm.editOwnedBags; break;
                case MenuComponent.Reset:
                case MenuComponent.NewOrder: action = vm.ReleaseOrder; break;
                case MenuComponent.PushOrder: action = () => vm.PushOrderToPos.Execute(null); break;
                case MenuComponent.History: action = () => SmartNavigator.Instance.Navigate<HistoricalTransactionsViewModel>(); break;
                case MenuComponent.Eula: action = () => SmartPopup.Instance.ShowEula(false, () => { }, confirm => { }); break;
                case MenuComponent.Mock: action = () => vm.SwitchToOffline.Execute(null); break;
                case MenuComponent.RateExperience: action = vm.RateExperience; break;
                case MenuComponent.ExitEditMode: action = vm.recalculateOrderAndExitEditMode; break;
                case MenuComponent.RetailerDeepLink: action = vm.NavigateToRetailDeepLink; break;
                case MenuComponent.AdminOrders: action = () => admin?.GoOrders(); break;
                case MenuComponent.AdminWaves: action = () => admin?.GoWaves(); break;
                case MenuComponent.Sampling: action = () => admin?.GoSampling(); break;
                case MenuComponent.AdminStoreSelection: action = () => admin?.GoStoreSelection(); break;
                case MenuComponent.ChangeServer: action = () => admin?.GoChangeServer(); break;
                case MenuComponent.ChangePassword: action = () => admin?.showChangePasswordUserDialog(); break;
                case MenuComponent.SwitchScanner: action = () => admin?.switchScannerComponent(); break;
            }
            if (action != null)
            {
                runAfterClosing(action);
            }
        }

        private void onLanguageSelected(object sender, string languageCode)
        {
            var vm = ViewModel as MenuViewModel;
            runAfterClosing(() =>
            {
                LanguageUtils.SetLanguage(languageCode);
                vm?.Reload();
            });
        }

        /// <summary>
        /// Prices are shown in the currency of the order's store (CultureUtils), so the chosen
        /// currency becomes the store's for this order and the screen is rebuilt.
        /// </summary>
        private void onCurrencySelected(object sender, string currencyCode)
        {
            var vm = ViewModel as MenuViewModel;
            runAfterClosing(() =>
            {
                var store = vm?.GetSmartOrder()?.store;
                var currency = CultureUtils.getCultures().FirstOrDefault(c => c.code == currencyCode);
                if (store == null || currency == null)
                {
                    return;
                }
                store.supportedCurrency = currency;
                vm.Reload();
            });
        }
    }
}
