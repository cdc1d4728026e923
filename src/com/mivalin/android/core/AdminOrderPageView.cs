/*
 * Shows one order to the operator and keeps it current through MvvmCross bindings. OnCreate binds
 * the products and interventions fragments to the tab inspector's lists. It also binds two
 * properties of this activity to view-model values: when a bound value changes, the OrderUpdated
 * setter refreshes the header texts and the UpdateMenuList setter rebuilds the action buttons.
 * showTab records the chosen tab in the view model before swapping the fragment, so OnCreate can
 * show it again. LoadView asks the view model for the order, and OnDestroy clears every binding
 * before the base teardown.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// One order seen by the operator: its id, status and total, the products and interventions
    /// tabs, and the actions its status allows (rescan, override, swap device, edit).
    /// </summary>
    [Activity(Label = "AdminOrderPageView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminOrderPageView : BaseView<AdminOrderPageViewModel>
    {
        AdminOrderProductsView productsView;
        AdminOrderInterventionsView interventionsView;
        LinearLayout actionsLayout;

        /// <summary>
        /// Raised by the view model's order inspector whenever the order changed.
        /// </summary>
        public bool OrderUpdated
        {
            // The getter is constant. Only the setter matters: it acts as a trigger that the
            // binding calls with the inspector's orderUpdated value.
            get { return true; }
            set
            {
                var order = ViewModel.GetSmartOrder();
                // Without an order, the header keeps its old texts and the view model is not told.
                if (order == null) return;
                ViewModel.OrderUpdated();
                FindViewById<TextView>(Resource.Id.orderIdTextView).Text = order.id.ToString();
                FindViewById<TextView>(Resource.Id.orderStatusTextView).Text = order.status.ToString();
                FindViewById<SmartCurrencyTextView>(Resource.Id.orderTotalTextView).Money = order.totalPrice;
            }
        }

        /// <summary>
        /// Toggled by the view model when the allowed actions may have changed.
        /// </summary>
        public bool UpdateMenuList
        {
            get { return ViewModel.UpdateMenuList; }
            set
            {
                // The button list is rebuilt from nothing on every change, so actions that no
                // longer apply disappear. The bound value itself is never read here.
                actionsLayout.RemoveAllViews();
                foreach (var component in ViewModel.menuComponnents)
                {
                    var name = component.ToString();
                    // The localization key is the component's name with its first letter lowered;
                    // for example, a component named EditOrder looks up editOrder. Each button is
                    // enabled only if the menu delegate allows that action at build time.
                    var button = new Button(this) { Text = LanguageUtils.LocalizedString(char.ToLower(name[0]) + name.Substring(1)), Enabled = ViewModel.dotsMenuDelegate.ShouldDoAction(component) };
                    // The lambda captures this iteration's component, so each button reports its
                    // own action.
                    button.SetOnClickListener(new OnClickListener(() => ViewModel.dotsMenuDelegate.MenuComponentClicked(component)));
                    actionsLayout.AddView(button);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_admin_order_page);
            setNavBar();

            actionsLayout = FindViewById<LinearLayout>(Resource.Id.orderActionsLayout);
            productsView = new AdminOrderProductsView();
            interventionsView = new AdminOrderInterventionsView();
            // Both fragments are made once per activity and reused by showTab. Their lists come
            // from these bindings, not from fragment arguments.
            this.CreateBinding(productsView).For(f => f.scannedItems).To((AdminOrderPageViewModel vm) => vm.adminOrderDetailsTabsModelInspector.SortedScannedItems).Apply();
            this.CreateBinding(interventionsView).For(f => f.interventionResults).To((AdminOrderPageViewModel vm) => vm.adminOrderDetailsTabsModelInspector.InterventionResults).Apply();
            // Binding this activity to itself is what makes view-model changes run the property
            // setters above.
            this.CreateBinding(this).For(v => v.UpdateMenuList).To((AdminOrderPageViewModel vm) => vm.UpdateMenuList).Apply();
            this.CreateBinding(this).For(v => v.OrderUpdated).To((AdminOrderPageViewModel vm) => vm.adminOrderModelInspector.orderUpdated).Apply();

            safeClickImposer.Impose(FindViewById(Resource.Id.productsTabButton), () => showTab(AdminOrderDetailsIndex.Products));
            safeClickImposer.Impose(FindViewById(Resource.Id.interventionsTabButton), () => showTab(AdminOrderDetailsIndex.Intervention));
            // Shows the tab stored in the view model, which is Products unless that value says
            // Intervention.
            showTab(ViewModel.currentTab);
            overrideFonts(false, null);
        }

        void showTab(AdminOrderDetailsIndex tab)
        {
            ViewModel.currentTab = tab;
            // Any tab value other than Intervention shows the products fragment.
            Fragment fragment = tab == AdminOrderDetailsIndex.Intervention ? (Fragment)interventionsView : productsView;
            // Replace drops whichever fragment held the container, so only one tab is attached at
            // a time.
            FragmentManager.BeginTransaction().Replace(Resource.Id.adminOrderTabContainer, fragment).Commit();
        }

        protected override void LoadView()
        {
            base.LoadView();
            // Whether a lookup actually runs is left to the view model.
            ViewModel.lookupOrderIfNeeded();
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            safeClickImposer.Impose(FindViewById(Resource.Id.backLayout), OnBackPressed);
        }

        public override void OnBackPressed()
        {
            // Once backPressed is set, further presses do nothing; when onInterceptBackNavigation
            // returns false, leaving is cancelled.
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            // The view model navigates back before this activity finishes.
            ViewModel.GoBack();
            Finish();
        }

        protected override void OnDestroy()
        {
            // Clearing first stops later view-model changes from reaching the setters of a
            // destroyed activity.
            this.ClearAllBindings();
            base.OnDestroy();
        }
    }
}
