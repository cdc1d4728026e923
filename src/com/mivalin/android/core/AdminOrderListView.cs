/*
 * Activity for the operator's order list. Its Orders property is bound to the inspector's filtered
 * orders and redraws one inflated row per order whenever the binding sets it. Store name, order
 * count, empty-list text and search text are bound directly. Status filter check boxes are built
 * in code and inserted above the list container. Each change to a box rewrites the filters'
 * checked state, filters by status and then reapplies the search term.
 */
using System.Collections.Generic;
using System.Linq;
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
                // Each assignment rebuilds the whole list, so no row outlives its order, and a
                // null list simply empties it.
                ordersLayout.RemoveAllViews();
                foreach (var order in value ?? new List<OrderHeaderType>())
                {
                    var row = LayoutInflater.Inflate(Resource.Layout.admin_order_list_row, ordersLayout, false);
                    row.FindViewById<TextView>(Resource.Id.orderIdTextView).Text = order.id.ToString();
                    row.FindViewById<TextView>(Resource.Id.orderStatusTextView).Text = order.status.ToString();
                    row.FindViewById<TextView>(Resource.Id.orderItemsTextView).Text = order.totalItems.ToString();
                    row.FindViewById<SmartCurrencyTextView>(Resource.Id.orderTotalTextView).Money = order.totalPrice;
                    // Each listener captures the order of its own row, so a tap opens the order
                    // shown on that row.
                    row.SetOnClickListener(new OnClickListener(() => ViewModel.orderSelected(order)));
                    ordersLayout.AddView(row);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();

            // The layout is looked up before the Orders binding is applied, since applying it can
            // set Orders and the setter writes into this layout.
            ordersLayout = FindViewById<LinearLayout>(Resource.Id.ordersLayout);
            this.CreateBinding(this).For(v => v.Orders).To((AdminOrderListViewModel vm) => vm.orderListModelInspector.FilteredOrderes).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.storeNameTextView)).For(tv => tv.Text).To((AdminOrderListViewModel vm) => vm.StoreName).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.orderCountTextView)).For(tv => tv.Text).To((AdminOrderListViewModel vm) => vm.orderListModelInspector.OrderCount).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.emptyListTextView)).For(tv => tv.Text).To((AdminOrderListViewModel vm) => vm.orderListModelInspector.emptyListString).Apply();
            this.CreateBinding(FindViewById<EditText>(Resource.Id.searchTextEdit)).For(et => et.Text).To((AdminOrderListViewModel vm) => vm.SearchString).Apply();

            addFilters();
            safeClickImposer.Impose(FindViewById(Resource.Id.scanCartButton), ViewModel.ScanCartButtonClicked);
            safeClickImposer.Impose(FindViewById(Resource.Id.refreshButton), () => ViewModel.Refresh(null));
            overrideFonts(false, null);
        }

        /// <summary>
        /// One check box per status filter of the data source, above the list. "All" clears the
        /// others (no status checked lets every order pass); checking a status clears "All".
        /// </summary>
        void addFilters()
        {
            var inspector = ViewModel.orderListModelInspector;
            var filters = inspector.FilterList;
            var boxes = new List<CheckBox>();
            var row = new LinearLayout(this);
            bool updating = false;
            foreach (var filter in filters)
            {
                // The "All" box starts checked exactly when no filter option is selected; the
                // status boxes start from their stored state.
                var box = new CheckBox(this) { Text = filter.GetTitle(), Checked = filter.Status == OrderFilterStatus.All ? !inspector.isFilterOptionSelected : filter.IsChecked };
                box.CheckedChange += (s, e) =>
                {
                    // Setting Checked on other boxes below raises CheckedChange again, and the
                    // updating flag makes those nested calls return at once, so one click is
                    // handled once.
                    if (updating) return;
                    updating = true;
                    for (int i = 0; i < filters.Count; i++)
                    {
                        // When the All box is clicked, it keeps the clicked state. When a status
                        // box is clicked, All is checked again only if no other status box is
                        // still checked. Example: with a single status checked, unchecking it
                        // leaves none, so All turns back on; checking All clears every status box.
                        if (filters[i].Status == OrderFilterStatus.All)
                            boxes[i].Checked = filter.Status == OrderFilterStatus.All ? e.IsChecked : !filters.Where((f, j) => j != i && boxes[j].Checked).Any();
                        else if (filter.Status == OrderFilterStatus.All && e.IsChecked)
                            boxes[i].Checked = false;
                        // All is never stored as checked, because only status boxes copy their
                        // state into the filters. With All on, every status filter is off and
                        // every order passes.
                        filters[i].IsChecked = filters[i].Status != OrderFilterStatus.All && boxes[i].Checked;
                    }
                    // Status filtering runs first, and then the current search term is reapplied.
                    inspector.Filter(filters);
                    inspector.Filter(inspector.getSearchTerm());
                    updating = false;
                };
                // Boxes are added in the same order as the filters, so boxes[i] and filters[i]
                // belong together in the handler above.
                boxes.Add(box);
                row.AddView(box);
            }
            // The row goes into the grandparent of ordersLayout at the index of its parent, which
            // places it directly above the list container.
            var list = (View)ordersLayout.Parent;
            ((ViewGroup)list.Parent).AddView(row, ((ViewGroup)list.Parent).IndexOfChild(list));
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            setBackNavBar();
        }

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            // The view model's GoBack runs before the activity finishes itself.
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
