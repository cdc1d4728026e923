/*
 * Runs the main shopping screen. It lists scanned items, shows running totals in the top
 * navigation bar, and turns barcode scans and row actions (add, delete, change quantity) into view
 * model calls. The scanner is created in OnResume and removed in OnPause. Several flags
 * (canScanItem, showsPopup, activeSpinner, menuOpened, isPausing) decide whether the scanner may
 * restart. The view model reaches resumeScanner through resumeDelegate, and the screen only
 * resumes the scanner when none of those flags block it. Swipe helpers, a pull-to-refresh listener
 * and a quantity popup built from a shared list of values are wired up once in OnCreate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using Shared;
using Android.Support.V7.Widget.Helper;

namespace com.mivalin.android.core
{
    [Activity(Label = "MainActivity", ScreenOrientation = ScreenOrientation.Nosensor)]
    public class MainActivity : MenuableActivity<MainViewModel>, IAddRemoveButtonsDelegate, IResumeScanner
    {
        /// <summary>
        /// Time of the last back press that did not return early. It starts at DateTime.MinValue,
        /// so the first press is never treated as the second half of a double press.
        /// </summary>
        DateTime lastPressTime;
        private const long doublePressInterval_ms = 1500;
        private RecyclerView _itemsListView;
        private DrawerLayout mainDrawer;
        private bool activeSpinner = false;
        private bool showsPopup = false;
        private PopupWindow popUp;
        private IAndroidScannerManager scannerManager;
        /// <summary>
        /// Gate for scans. It is cleared when a scan is accepted and set again 100 ms after the add
        /// is sent, so repeated scan events in that window are dropped.
        /// </summary>
        private bool canScanItem = true;
        private bool menuOpened = false;
        private ImageView goToCheckoutButton;
        private ViewGroup checkoutLayout;
        private TextView itemCounterTextView;
        private PullToRefreshListener pullToRefreshListener;
        /// <summary>
        /// Set at the start of OnPause so that resumeScanner does nothing while the activity is
        /// going to the background. Cleared again in OnResume.
        /// </summary>
        private bool isPausing = false;
        private SwipeHelper swipeHelper;
        /// <summary>
        /// Quantity choices for the popup, stored as Java strings "1", "2", and so on. Index i
        /// holds the value i + 1. Filled by LimitSpinnerQuantity and extended by
        /// addSpinnerValuesIfNecessary.
        /// </summary>
        private List<ICharSequence> spinnerQuantityValues;

        int _calculatedCount = 0;
        /// <summary>
        /// Binding target for the view model's Count. Each assignment stores the value and
        /// refreshes the cart counter text.
        /// </summary>
        public int calculatedCount
        {
            get => _calculatedCount;
            set
            {
                _calculatedCount = value;
                setCounterText(_calculatedCount);
            }
        }

        /// <summary>
        /// Shows the count, but caps any value longer than three characters. For example, 999 shows
        /// "999" and 1000 shows "999+". Does nothing until the counter view has been found.
        /// </summary>
        void setCounterText(int calculatedCount)
        {
            if (itemCounterTextView != null)
            {
                if (calculatedCount.ToString().Length > 3)
                {
                    itemCounterTextView.Text = "999+";
                    return;
                }
                itemCounterTextView.Text = calculatedCount.ToString();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            overrideFonts();
            setNavBar();

            // The row setup below only runs when the layout supplies the bindable group list.
            // Without it, there are no swipe buttons, no quantity values and no item binding.
            _itemsListView = FindViewById<RecyclerView>(Resource.Id.lvItemsList);

            if (_itemsListView is BindableGroupRecyclerView)
            {
				// Must run before any quantity popup opens, because showQuantitySpinner reads
				// spinnerQuantityValues without a null check.
				LimitSpinnerQuantity();

                var itemsListView = _itemsListView as BindableGroupRecyclerView;
                itemsListView.OnInitalize(this);

                /* SWIPE LISTVIEW ROW */
                swipeHelper = new SwipeHelper(this, itemsListView, ViewModel.allowPriceOverride());
				itemsListView.SetOnTouchListener(swipeHelper);
				itemsListView.RemoveButtonsFromRow += BindableGroupListView_RemoveButtonsFromRow;
                var itemTouchhelper = new ItemTouchHelper(swipeHelper);
                itemTouchhelper.AttachToRecyclerView(itemsListView);

                this.CreateBinding(itemsListView.mAdapter).For(si => si.ItemsSource).To((MainViewModel vm) => vm.ScannedItems).Apply();
            }

            mainDrawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            
            // Each total is bound only when the navigation bar provides the matching text view, so
            // layouts without a given total skip that binding.
            var totalGrossPriceSmartCurrencyTextView = topNavBarView?.getTotalVatIncludedTextView();
            var set = this.CreateBindingSet<MainActivity, MainViewModel>();
            if (totalGrossPriceSmartCurrencyTextView != null)
            {
                set.Bind(topNavBarView).For(nav => nav.TotalVatIncludedPrice)
                    .To(ViewModel => ViewModel.Price);
                set.Apply();
            }

            var totalNetPriceSmartCurrencyTextView = topNavBarView?.getTotalVatExcludedTextView();
            if (totalNetPriceSmartCurrencyTextView != null)
            {
                set.Bind(topNavBarView).For(nav => nav.TotalVatExcludedPrice)
                    .To(ViewModel => ViewModel.TotalGrossPrice);
                set.Apply();
            }

            var totalDiscountSmartCurrencyTextView = topNavBarView?.getTotalDiscountTextView();
            if (totalDiscountSmartCurrencyTextView != null)
            {
                set.Bind(topNavBarView).For(nav => nav.TotalDiscount)
                    .To(ViewModel => ViewModel.TotalReductionPrice);
                set.Apply();
            }

            FindViewById<TextView>(Resource.Id.scanItemsText).Text = ViewModel.getScanInstructionText();
            // Runs before the counter field is assigned and before the count binding, so it looks
            // the view up itself and sizes it from the text the layout starts with.
            updateTotalItemsSize();
            goToCheckoutButton = FindViewById<ImageView>(Resource.Id.checkoutButton);

            checkoutLayout = FindViewById<ViewGroup>(Resource.Id.checkoutLayout);
            itemCounterTextView = FindViewById<TextView>(Resource.Id.tvCartCounter);

            // Binds the count after itemCounterTextView is found, so the property setter can write
            // the text. The next line covers a view that was found after the value was set.
            this.CreateBinding(this).For(activity => activity.calculatedCount).To((MainViewModel vm) => vm.Count).Apply();
            setCounterText(calculatedCount);

            safeClickImposer.Impose(goToCheckoutButton, checkoutClicked);
            safeClickImposer.Impose(checkoutLayout, checkoutClicked);
            safeClickImposer.Impose(itemCounterTextView, checkoutClicked);
            FontsManager.Instance.overrideFont(itemCounterTextView, true);

            var scanInstructionImageView = FindViewById<ImageView>(Resource.Id.scanInstructionImage);
            SmartResolver.GetInstance<IImageExtension>().GetImage("scan_items_view_icon", scanInstructionImageView);

            var checkoutScanLayout = FindViewById<CustomLinearLayout>(Resource.Id.linearLayout2);
            // The checkout and scan area's Hidden state is driven by the item count.
            this.CreateBinding(checkoutScanLayout).For(si => si.Hidden).To((MainViewModel vm) => vm.Count).Apply();
            
            var itemsRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.itemsRefreshLayout);
            // Pulling to refresh pauses the scanner and reloads the order. The callback only stops
            // the refresh indicator; the scanner is not resumed here.
            pullToRefreshListener = new PullToRefreshListener(
				() =>
				{
					scannerManager.Pause();
					ViewModel.RefreshOrder(
						() => {
                            itemsRefreshLayout.Refreshing = false;
						}
					);
				}
            );
			itemsRefreshLayout.SetOnRefreshListener(pullToRefreshListener);
            // Lets the view model call resumeScanner once an operation finishes.
            ViewModel.resumeDelegate = this;
        }

        /// <summary>
        /// swipedPos is -1 when no row is swiped. Otherwise that row is queued for recovery,
        /// restored, and the marker reset so it is not restored twice.
        /// </summary>
        void BindableGroupListView_RemoveButtonsFromRow(object sender, EventArgs e)
        {
            if (swipeHelper != null && swipeHelper.swipedPos != -1)
            {
                swipeHelper.recoverQueue.Add(swipeHelper.swipedPos);
                swipeHelper.recoverSwipedItem();
                swipeHelper.swipedPos = -1;
            }
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            var separatorMenu = FindViewById<View>(Resource.Id.separatorMenu);
            var separatorBack = FindViewById<View>(Resource.Id.separatorBack);
            // If neither separator exists, this returns before the back button is initialised as
            // well.
            if (separatorMenu is null && separatorBack is null)
            {
                return;
            }
            
            if (separatorMenu is object)
            {
                separatorMenu.Visibility = topNavBarView.GetMenuSeparatorViewStates();
            }

            if (separatorBack is object)
            {
                separatorBack.Visibility = topNavBarView.GetBackSeparatorViewStates();
            }
            var mainActivityTopNavBar = SmartResolver.GetInstance<IMainActivityTopNavBar>();
            mainActivityTopNavBar.InitializeBackButton(Window.DecorView);
        }

        /// <summary>
        /// Called on every resume. It builds a fresh scanner over the scan area with the configured
        /// barcode types and subscribes DidScanBarcode.
        /// </summary>
        private void InitializeScanner()
        {
            scannerManager = SmartResolver.GetInstance<IAndroidScannerManager>();
            var scanAreaLinearLayout = FindViewById<RelativeLayout>(Resource.Id.scanAreaLinearLayout);
            List<com.mivalin.devices.api.BarcodeType> barcodeTypes = SmartResolver.GetInstance<IBarcodeTypes>().getItems();
            scannerManager.Initialize(barcodeTypes, scanAreaLinearLayout, ViewModel.DelayScanner);
            // DelayScanner is used once: later resumes start without the delay unless the view
            // model sets it again.
            ViewModel.DelayScanner = false;
            scannerManager.AttachOnScannedEvent(DidScanBarcode);
            scannerManager.AddManualBarcodeButton(FindViewById<RelativeLayout>(Resource.Id.recyclerViewRelatvieLayout), ViewModel.departmentItemActions);
            if (ViewModel.GetUserLifecycleManager().IsAdmin())
            {
                scannerManager.AddAdminIndicator();
            }
            System.Console.WriteLine("MainView InitializeScanner done");
        }

        private void DeInitializeScanner()
        {
            scannerManager.Remove();
            // Cleared so that showQuantitySpinner, resumeScanner and the drawer handlers see no
            // scanner while the activity is paused.
            scannerManager = null;
        }

        void checkoutClicked()
        {
            ViewModel.GoToCheckout();
        }

        public void DidScanBarcode(object sender, BarcodeEntryParameters parameters)
        {
            handleBarcodeScanned(parameters);
        }
        
		/// <summary>
		/// Shared path for camera scans and the row add button. The gate lets only one item in at a
		/// time, and the screen is kept on until resumeScanner clears the flag.
		/// </summary>
		private void handleBarcodeScanned(BarcodeEntryParameters parameters, long? scannedItemId = null)
		{
			if (canScanItem)
			{
                RunOnUiThread(() => Window.AddFlags(WindowManagerFlags.KeepScreenOn));
				canScanItem = false;
				addItem(parameters, scannedItemId);
			}
		}

        /// <summary>
        /// Pauses the scanner before adding one unit. The gate reopens on a thread-pool
        /// continuation after 100 ms, independent of when the view model finishes. Scanning
        /// restarts only through resumeScanner.
        /// </summary>
        private void addItem(BarcodeEntryParameters parameters, long? scannedItemId = null)
        {
            scannerManager.Pause();
            ViewModel.AddItem(parameters, 1, scannedItemId);
            Task.Delay(100).ContinueWith(
                (t) =>
                {
                    if (t.IsCanceled)
                    {
                        return;
                    }
                    canScanItem = true;
                }
            );
        }

        public override void OnBackPressed()
        {
            // Returns early if an exit is already under way, if onInterceptBackNavigation returns
            // false, or if the view model consumed the press.
            if (backPressed || !onInterceptBackNavigation() || ViewModel.handledBackNavigation())
            {
                return;
            }
            var currentTime = DateTime.Now;
            // Two presses within 1500 ms close every activity in the task. For example, presses at
            // 0 s and 1.2 s exit, while a press at 2 s only shows the toast and starts a new
            // window.
            if ((currentTime - lastPressTime).TotalMilliseconds <= doublePressInterval_ms)
            {
                backPressed = true;
                FinishAffinity();
            }

            // Reached on every press that passes the checks, including the one that exits, so the
            // toast can show while the activity finishes.
            Toast.MakeText(this, Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();
            lastPressTime = currentTime;
        }

        protected override void OnResume()
        {
            base.OnResume();
            isPausing = false;
            InitializeScanner();
            // The basket calculation delegate is attached on each resume and detached in OnPause,
            // in step with the scanner.
            var basketCalcDelegate = SmartResolver.GetInstance<IBasketCalculationViewDelegate>();
            if (basketCalcDelegate is object)
            {
                basketCalcDelegate.Initialize(topNavBarView, this);
            }
            ViewModel.setBasketCalculationDelegate(basketCalcDelegate);
        }

        protected override void OnPause()
        {
            isPausing = true;
            base.OnPause();
            DeInitializeScanner();
            ViewModel.removeBasketCalculationDelegate();
            // Runs after the scanner and delegate are released.
            GC.Collect();
        }

        protected override void OnDestroy()
        {
            this.ClearBindings(this);
            this.ClearAllBindings();
            base.OnDestroy();
        }

        /// <summary>
        /// Converts the pixel dimension back to dp and uses it as an sp size. Text of three or more
        /// characters is shrunk to 65%: a height of 20 gives 13 sp.
        /// </summary>
        void updateTotalItemsSize()
        {
            var itemCounterTextView = FindViewById<TextView>(Resource.Id.tvCartCounter);
            if (itemCounterTextView != null)
            {
                int height = (int)(Resources.GetDimension(Resource.Dimension.navbarTotaltemsInCartText) / Resources.DisplayMetrics.Density);

                if (itemCounterTextView.Text.Length >= 3)
                {
                    float size = height * 0.65f;
                    itemCounterTextView.SetTextSize(ComplexUnitType.Sp, size);
                }
                else
                {
                    itemCounterTextView.SetTextSize(ComplexUnitType.Sp, height);
                }
            }
        }

        /// <summary>
        /// Reuses the drawer handlers so that an active spinner pauses and resumes the scanner
        /// exactly like opening and closing the menu. activeSpinner also blocks resumeScanner.
        /// </summary>
        public void PauseScanning()
        {
            activeSpinner = true;
            OnDrawerOpened(mainDrawer);
        }

        public void ResumeScanning()
        {
            activeSpinner = false;
            OnDrawerClosed(mainDrawer);
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            (_itemsListView as BindableGroupRecyclerView)?.CustomNotifyItemChanged();
            // The scanner may be null while paused, hence the null-conditional call. menuOpened
            // keeps resumeScanner from restarting it under the open drawer.
            scannerManager?.Pause();
            menuOpened = true;
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scannerManager?.Resume(false);
            menuOpened = false;
        }

        /// <summary>
        /// Row add button: rebuilds scan parameters from the stored barcode and passes the row's
        /// id, so the add goes through the same scan gate.
        /// </summary>
        public void Add(ScannedItem scannedItem, object sender)
        {
            BarcodeEntryParameters parameters = createSelectedEntryParameters(scannedItem.scannedBarcode);
            handleBarcodeScanned(parameters, scannedItem.id);
        }

        public void Delete(ScannedItem scannedItem, bool shouldDeleteAll, object sender)
        {
            scannerManager.Pause();
            // shouldDeleteAll removes the whole row. Otherwise one unit is removed through the
            // same parameters used for adding.
            if (shouldDeleteAll)
            {
                ViewModel.deleteItemRow(scannedItem);
            }
            else
            {
                BarcodeEntryParameters parameters = createSelectedEntryParameters(scannedItem.scannedBarcode);
                ViewModel.DeleteItem(parameters, scannedItem, 1);
            }
        }

        public void showQuantitySpinner(int position, object sender)
        {
            // Refuses to open a second popup, and refuses while the activity is paused and the
            // scanner has been removed.
            if (showsPopup || scannerManager == null)
            {
                return;
            }
            var scannedItem = ViewModel.ScannedItems[position];

            // Makes sure the list reaches well past the item's current quantity before it is
            // shown.
            addSpinnerValuesIfNecessary(scannedItem);

            ListView quantityListView = new ListView(this);
            var listAdapter = new TextViewArrayAdapter(this, Resource.Layout.spinner_text_view, spinnerQuantityValues);
            quantityListView.Adapter = listAdapter;
            (_itemsListView as BindableGroupRecyclerView).CustomNotifyItemChanged();

            showsPopup = true;
            scannerManager.Pause();
            LinearLayout checkoutScanLlinearLayout = FindViewById<LinearLayout>(Resource.Id.linearLayout2);

            Point size = new Point();
            WindowManager.DefaultDisplay.GetRealSize(size);

            popUp = new PopupWindow(this);
            ViewGroup customView = (ViewGroup)LayoutInflater.Inflate(Resource.Layout.custom_spinner_view, null);
            popUp.ContentView = customView;
            int bottomOffset = convertDpToPixel(8f);

            int yOffset;
            // On TerminalPro scanners, the popup starts below the status bar, a 60 dp info area
            // and an 8 dp margin. Its bottom edge also clears the system navigation bar when that
            // dimension exists.
            if (SmartResolver.GetInstance<IScannerChooser>()?.currentScannerType is ScannerType.TerminalPro)
            {
                var rect = new Rect();
                Window.DecorView.GetWindowVisibleDisplayFrame(rect);
                var statusBarHeight = rect.Top;
                var infoButtonHeight = convertDpToPixel(60f);
                yOffset = bottomOffset + statusBarHeight + infoButtonHeight;

                var bottomBarHeight = 0;
                int bottomBarHeightResId = Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
                if (bottomBarHeightResId > 0)
                {
                    bottomBarHeight = Resources.GetDimensionPixelSize(bottomBarHeightResId);
                }

                bottomOffset += bottomBarHeight;
            }
            else
            {
                // Otherwise the top depends on the screen's aspect ratio. 1920x1080 matches 16:9
                // exactly and starts at 960 px; 2340x1080 does not and starts at 936 px.
                double ratio = size.Y / (double) size.X;
                if (ratio == (16.0/9)) {
                    yOffset = size.Y / 2;
                } else {
                    yOffset = (int)(size.Y / 2.5);
                }
                
            }

            // Positioned 27 dp left of the horizontal centre, which with the 55 dp width below
            // roughly centres it.
            popUp.ShowAtLocation(checkoutScanLlinearLayout, GravityFlags.NoGravity, size.X / 2 - convertDpToPixel(27f), yOffset);

            popUp.OutsideTouchable = false;
            popUp.Touchable = true;
            // The height fills from yOffset down to the bottom margin, for example 1920 - 960 - 8
            // dp on a 16:9 phone.
            popUp.Update(convertDpToPixel(55f), size.Y - yOffset - bottomOffset);
            ListView spinnerListView = popUp.ContentView.FindViewById<ListView>(Resource.Id.spinnerListView);
            spinnerListView.Adapter = listAdapter;
            // Values start at 1, so quantity - 1 is the row of the current quantity. It is placed
            // 250 px from the top of the list.
            spinnerListView.SetSelectionFromTop(scannedItem.quantity - 1, 250);

            var onItemClickListener = new ItemClickListener(popUp, this, scannedItem);
            spinnerListView.OnItemClickListener = onItemClickListener;

            popUp.Focusable = true;
            popUp.Update();
            // Dismissing the popup reopens the gate for new popups, resumes the scanner and
            // releases the click listener.
            popUp.SetOnDismissListener(new PopupWindowOnDismissListener(() => {
                showsPopup = false;
                scannerManager.Resume(false);
                spinnerListView.OnItemClickListener = null;
                onItemClickListener.Dispose();
                onItemClickListener = null;
            }));
        }

        public void hideQuantitySpinner()
        {
        }

		/// <summary>
		/// realMax is the smaller of 90000 and 100, so this appends "1" to "100". It appends rather
		/// than replaces, so a second call would duplicate values.
		/// </summary>
		private void LimitSpinnerQuantity()
		{
			if (spinnerQuantityValues == null)
			{
                spinnerQuantityValues = new List<ICharSequence>();
			}
            var maximumAvailableQuantity = 90000;
            var realMax = maximumAvailableQuantity < 100 ? maximumAvailableQuantity : 100;
            for (int i = 1; i <= realMax; i++)
            {
                spinnerQuantityValues.Add(new Java.Lang.String($"{i}"));
            }
        }

        private void addSpinnerValuesIfNecessary(ScannedItem item)
        {
            var maximumAvailableQuantity = 90000;

            var currentSpinnerMaxItem = spinnerQuantityValues.Count;
            // Grows the list when the quantity is within 10 of its end, up to quantity + 20. For
            // example, with 100 values and quantity 95, values 101 to 115 are added. Near the
            // 90000 cap the step shrinks to the room left.
            if (currentSpinnerMaxItem <= maximumAvailableQuantity && currentSpinnerMaxItem - item.quantity < 10)
            {
                var tmp = currentSpinnerMaxItem + 20;
                var max = tmp > maximumAvailableQuantity ? maximumAvailableQuantity - currentSpinnerMaxItem: 20;
                for (int i = currentSpinnerMaxItem + 1; i <= item.quantity + max; i++)
                {
                    spinnerQuantityValues.Add(new Java.Lang.String($"{i}"));
                }
            }
        }

        /// <summary>
        /// newQuantity is treated as a signed change: positive adds that many, negative deletes its
        /// absolute value, and zero only pauses the scanner.
        /// </summary>
        public void ChangeQuantity(ScannedItem scannedItem, int newQuantity)
        {
            scannerManager.Pause();
            if (newQuantity > 0)
            {
                ViewModel.AddItem(createSelectedEntryParameters(scannedItem.scannedBarcode), newQuantity, scannedItem.id);
            }
            else if (newQuantity < 0)
            {
                ViewModel.DeleteItem(createSelectedEntryParameters(scannedItem.scannedBarcode), scannedItem, System.Math.Abs(newQuantity));
            }
        }

        /// <summary>
        /// Rebuilds a barcode from its stored text, always typed as EAN13 with the MULTIPLY action,
        /// whatever type was first scanned.
        /// </summary>
        BarcodeEntryParameters createSelectedEntryParameters(string barcode)
        {
            var scannedBarcode = new com.mivalin.devices.api.SmartBarcode()
            {
                BarcodeType = com.mivalin.devices.api.BarcodeType.EAN13, 
                Data = barcode
            };
            return new BarcodeEntryParameters(scannedBarcode, BarcodeEntryAction.MULTIPLY);
        }
        
		/// <summary>
		/// Always clears keep-screen-on. Resumes the scanner only when no spinner, popup, open
		/// drawer or pause is in progress and a scanner exists.
		/// </summary>
		public void resumeScanner()
		{    
            RunOnUiThread(() => Window.ClearFlags(WindowManagerFlags.KeepScreenOn));
            if (activeSpinner || showsPopup || scannerManager == null || menuOpened || isPausing)
            {
                return;
            }
			scannerManager.Resume(true);
		}

        protected override int getContentView()
        {
            return Resource.Layout.view_main_activity;
        }
    }
}
