/*
 * Fragment that lists an order's scanned items vertically, with a floating button that opens a
 * sort menu over a shadow. The scannedItems property feeds the list adapter once it exists; before
 * that the list is kept and handed over when the view is built. Tapping the button or the shadow
 * toggles the menu and shadow with a 300 ms fade. Choosing a sort option asks the view model's
 * order inspector to sort, then closes the menu. The adapter lives from view creation until
 * detach.
 */
using System.Collections.Generic;

using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.Transitions;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class AdminOrderProductsView : Android.App.Fragment
    {
        const int animationDuration = 300;
        public AdminOrderDetailsViewModel ViewModel;

        /// <summary>
        /// True while the sort menu is open; only transitionFloatingSubmenu flips it.
        /// </summary>
        bool floatingButtonsAppear = false;
        Transition fadeAnimationTransition;

        AdminOrderProductsRecyclerAdapter adapter;

        FloatingActionButton floatingActionButton;
        LinearLayout floatingButtonSubmenu;
        TextView submenuScanningOrderTextView, submenuReliabilityTextView, submenuAlphabeticallyTextView, submenuTotalPriceTextView;
        ViewGroup shadowView;

        List<ScannedItem> _scannedItems;
        public List<ScannedItem> scannedItems { 
            get { return _scannedItems;  }
            // With no adapter yet, the list is only stored, and initializeRecyclerView picks it
            // up.
            set { 
                _scannedItems = value;

                if (adapter == null)
                    return;
                
                adapter.SetupData(value);
                adapter.NotifyDataSetChanged(); 
            }
        }

        public AdminOrderProductsView()
        {
            ViewModel = new AdminOrderDetailsViewModel();
            ViewModel.Start();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ViewModel.OnViewCreate();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = inflater.Inflate(Resource.Layout.fragment_admin_order_tab_products, container, false);

            initializeRecyclerView(rootView);

            floatingActionButton = rootView.FindViewById<FloatingActionButton>(Resource.Id.floatingActionButton);
            floatingButtonSubmenu = rootView.FindViewById<LinearLayout>(Resource.Id.floatingButtonSubmenu);
            submenuScanningOrderTextView = rootView.FindViewById<TextView>(Resource.Id.submenuScanningOrderTextView);
            submenuReliabilityTextView = rootView.FindViewById<TextView>(Resource.Id.submenuReliabilityTextView);
            submenuAlphabeticallyTextView = rootView.FindViewById<TextView>(Resource.Id.submenuAlphabeticallyTextView);
            submenuTotalPriceTextView = rootView.FindViewById<TextView>(Resource.Id.submenuTotalPriceTextView);
            shadowView = rootView.FindViewById<ViewGroup>(Resource.Id.shadowView);

            // One fade covers the menu, the shadow and the button, so all three animate together
            // when their visibility changes.
            fadeAnimationTransition = new Fade();
            fadeAnimationTransition.SetDuration(animationDuration);
            fadeAnimationTransition.AddTarget(floatingButtonSubmenu);
            fadeAnimationTransition.AddTarget(shadowView);
            fadeAnimationTransition.AddTarget(floatingActionButton);

            // The button and the shadow share one toggle listener, so tapping outside the open
            // menu closes it.
            var onClickFloatingButtonItem = new OnClickListener(() => { transitionFloatingSubmenu(); });

            floatingActionButton.SetOnClickListener(onClickFloatingButtonItem);
            shadowView.SetOnClickListener(onClickFloatingButtonItem);

            var onClickSubmenuItem = new OnClickListener((v) => { onSubmenuItemClicked(v); });

            submenuScanningOrderTextView.SetOnClickListener(onClickSubmenuItem);
            submenuReliabilityTextView.SetOnClickListener(onClickSubmenuItem);
            submenuAlphabeticallyTextView.SetOnClickListener(onClickSubmenuItem);
            submenuTotalPriceTextView.SetOnClickListener(onClickSubmenuItem);

            return rootView;
        }

        void transitionFloatingSubmenu()
        {
            // Starting a delayed transition on the parent of the fragment's view before changing
            // visibility lets the fade animate those changes.
            TransitionManager.BeginDelayedTransition(((ViewGroup)View.Parent), fadeAnimationTransition);
            
            // Starting closed (false): the menu and shadow become Visible and activeImage is the
            // sort icon, so the button switches to the cancel X. The next call reverses all of
            // this. The flag flips last, after it has been read.
            var visibility = floatingButtonsAppear ? ViewStates.Gone : ViewStates.Visible;
            floatingButtonSubmenu.Visibility = visibility;
            shadowView.Visibility = visibility;

            var sortSubmenuImage = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.sortSubmenu);
            var cancelXImage = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.cancelXbutton);

            var activeImage = floatingButtonsAppear ? cancelXImage : sortSubmenuImage;
            var inactiveImage = activeImage == sortSubmenuImage ? cancelXImage : sortSubmenuImage;

            floatingActionButton.SetImageDrawable(inactiveImage);

            floatingButtonsAppear = !floatingButtonsAppear;
        }

        void onSubmenuItemClicked(View view)
        {
            // A view that matches none of the four options falls back to scan order.
            var action = ProductsFloatingSubmenuType.ScanOrder;
            if (view == submenuScanningOrderTextView)
            {
                action = ProductsFloatingSubmenuType.ScanOrder;
            }
            else if (view == submenuReliabilityTextView)
            {
                action = ProductsFloatingSubmenuType.Reliability;
            }
            else if (view == submenuTotalPriceTextView)
            {
                action = ProductsFloatingSubmenuType.Price;
            }
            else if (view == submenuAlphabeticallyTextView)
            {
                action = ProductsFloatingSubmenuType.Alphabetically;
            }

            // Sorting goes through the view model's inspector, and the menu closes only
            // afterwards.
            ViewModel.GetIOrderDetailsModelInspector().SortItems(action);

            transitionFloatingSubmenu();
        }

        void initializeRecyclerView(View rootView)
        {
            var recyclerView = rootView.FindViewById<RecyclerView>(Resource.Id.itemsRecyclerView);

            // An adapter kept from an earlier view while still attached is reused. A new one is
            // seeded only when a list was already set; otherwise it keeps its own empty list.
            if (adapter == null)
            {
                adapter = new AdminOrderProductsRecyclerAdapter(rootView.Context);

                if (_scannedItems != null)
                {
                    adapter.SetupData(_scannedItems);
                }
            }

            var layoutManager = new LinearLayoutManager(rootView.Context, LinearLayoutManager.Vertical, false);

            recyclerView.SetLayoutManager(layoutManager);
            recyclerView.SetAdapter(adapter);

            // Each call adds the decoration to a freshly inflated RecyclerView, so decorations do
            // not pile up on one list.
            var decoration = new FooterlessDividerItemDecoration(rootView.Context, layoutManager.Orientation);
            recyclerView.AddItemDecoration(decoration);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Redraws with current data on return; the adapter is null after detach.
            if (adapter != null)
            {
                adapter.NotifyDataSetChanged();
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // Once the adapter is dropped, the scannedItems setter only stores data until a new
            // view builds another adapter.
            adapter = null;
        }

    }
}
