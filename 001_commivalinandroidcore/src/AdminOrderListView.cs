using System.Collections.Generic;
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
    /// The operator's order list for the selected store: search by order id, filter by a scanned
    /// cart, refresh, and open an order.
    /// </summary>
    [Activity(Label = "AdminOrderListView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminOrderListView : MenuableActivity<AdminOrderListViewModel>
    {
        LinearLayout ordersLayout;
        List<OrderHeaderType> orders;

        /// <summary>
        /// The filtered orders, one row each.
        /// </summary>
        public List<OrderHeaderType> Orders
        {
            get { return orders; }
            set
            {
                orders = value;
                ordersLayout.RemoveAllViews();
                foreach (var order in value ?? new List<OrderHeaderType>())
                {
                    var row = LayoutInflater.Inflate(Resource.Layout.admin_order_list_row, ordersLayout, false);
                    row.FindViewById<TextView>(Resource.Id.orderIdTextView).Text = order.id.ToString();
                    row.FindViewById<TextView>(Resource.Id.orderStatusTextView).Text = order.status.ToString();
                    row.FindViewById<TextView>(Resource.Id.orderItemsTextView).Text = order.totalItems.ToString();
                    row.FindViewById<SmartCurrencyTextView>(Resource.Id.orderTotalTextView).Money = order.totalPrice;
                    row.SetOnClickListener(new OnClickListener(() => ViewModel.orderSelected(order)));
                    ordersLayout.AddView(row);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();

            ordersLayout = FindViewById<LinearLayout>(Resource.Id.ordersLayout);
            this.CreateBinding(this).For(v => v.Orders).To((AdminOrderListViewModel vm) => vm.orderListModelInspector.FilteredOrderes).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.storeNameTextView)).For(tv => tv.Text).To((AdminOrderListViewModel vm) => vm.StoreName).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.orderCountTextView)).For(tv => tv.Text).To((AdminOrderListViewModel vm) => vm.orderListModelInspector.OrderCount).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.emptyListTextView)).For(tv => tv.Text).To((AdminOrderListViewModel vm) => vm.orderListModelInspector.emptyListString).Apply();
            this.CreateBinding(FindViewById<EditText>(Resource.Id.searchTextEdit)).For(et => et.Text).To((AdminOrderListViewModel vm) => vm.SearchString).Apply();

            safeClickImposer.Impose(FindViewById(Resource.Id.scanCartButton), ViewModel.ScanCartButtonClicked);
            safeClickImposer.Impose(FindViewById(Resource.Id.refreshButton), () => ViewModel.Refresh(null));
            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            safeClickImposer.Impose(FindViewById(Resource.Id.backLayout), OnBackPressed);
            FindViewById<View>(Resource.Id.separatorMenu).Visibility = topNavBarView.GetMenuSeparatorViewStates();
            FindViewById<View>(Resource.Id.separatorBack).Visibility = topNavBarView.GetBackSeparatorViewStates();
        }

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            ViewModel.GoBack();
            Finish();
        }

        protected override void OnDestroy()
        {
            this.ClearAllBindings();
            base.OnDestroy();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_admin_order_list;
        }
    }
}
