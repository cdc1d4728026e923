/*
 * Custom layout that lists an order's bags with add, remove and quantity controls and forwards
 * every change to a shared BagsManager. The manager must be assigned before the view is attached.
 * In init it gets this view as its delegate, which exposes refreshRow and refreshTable, and
 * handleView then wires the list, adapter and done button. Add and Delete change a bag by one, and
 * a popup list lets the user pick a quantity from 0 to 100. Each of these remembers the control
 * that was touched, so a price change can float an animated label from that spot.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Views;
namespace com.mivalin.android.core
{
    public class BagsView : RelativeLayout, IAddRemoveButtonsDelegate, IBagsViewDelegate
    {
        public BagsListAdapter bagsAdapter { get; set; }
        private RelativeLayout container;
        private Button doneButton;
        public Shared.MivaLin.Views.BagsManager bagsManager;
        private PopupWindow popUp;
        private List<int> spinnerList;
        private View lastViewUsed;
        public bool needAnimations = false;
        public int screenWidthInPixel;
        /// <summary>
        /// Reading this always yields false; assigning any value reloads the whole table from the
        /// manager.
        /// </summary>
        public bool changeQuantity { 
            get { return false; } 
            set { refreshTable(); }
        }

        public BagsView(Context context) : base(context)
        { 
        }

        public BagsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BagsView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public BagsView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            init();
        }

        public void init()
        {
            // Attaches the layout to this view once; a later attach keeps the same copy and
            // adapter.
            if (container == null)
            {
                container = LayoutInflater.From(Context).Inflate(Resource.Layout.add_bags_layout, this, true) as RelativeLayout;

                bagsAdapter = new BagsListAdapter(Context);
            }

            // Runs on every attach, and bagsManager must already be set here, or a
            // NullReferenceException is thrown.
            bagsManager.bagsViewDelegate = this;
        }

        public bool shouldShowBagsView()
        {
            return bagsManager.shouldShowBagsView();
        }

        /// <summary>
        /// Needs init to have run first, since it uses the adapter created there; spinnerList is
        /// rebuilt from scratch on each call.
        /// </summary>
        public void handleView(bool needAnimations)
        {
            this.needAnimations = needAnimations;

            var bagListView = FindViewById<RecyclerView>(Resource.Id.BagsListView);

            bagsAdapter.buttonsDelegate = this;

            spinnerList = new List<int>();

            LimitSpinnerQuantity();

            bagListView.SetAdapter(bagsAdapter);
            bagListView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));

            doneButton = FindViewById<Button>(Resource.Id.BagsDoneButton);
            var imposer = new SafeClickImposer();
            imposer.Impose(doneButton, () => { bagsManager.doneWithBags(); });
        }

        public void refreshRow(int row)
        {
            // -1 means no row. The whole list is redrawn, and when the manager says so, the price
            // difference floats up from the last control touched.
            if (row != -1)
            {
                bagsAdapter.NotifyDataSetChanged();
                if (bagsManager.shouldAnimateBagsPrice(row))
                {
                    animatePrice(lastViewUsed, bagsManager.getPriceDifferenceForQuantityChange(row).ToString());
                }
            }
        }

        public void refreshTable()
        {
            bagsAdapter.ItemsSource = bagsManager.bagsModelInspector.Bags;
            bagsAdapter.NotifyDataSetChanged();
        }

        public async void animatePrice(View view, string priceTxt)
        {
            // With no anchor view, as before any add, delete or popup use, there is no animation;
            // an unparsable price later leaves money at 0.
            if (!needAnimations || view == null)
                return;

            var priceTextView = new SmartCurrencyTextView(Context);
            double money;
            double.TryParse(priceTxt, out money);
            priceTextView.Money = money;

            var cords = new int[2];
            view.GetLocationOnScreen(cords);

            int[] location = new int[2];
            GetLocationInWindow(location);

            // x is the anchor's screen x; y is its screen y minus this layout's window y, placing
            // the label at the anchor's height inside this layout.
            int x = cords[0];
            int y = (cords[1] - location[1]);

            priceTextView.SetTextSize(ComplexUnitType.Dip, 24);
            priceTextView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            AddView(priceTextView);

            priceTextView.Visibility = ViewStates.Invisible;

            var isLtr = Boolean.Parse(LanguageUtils.LocalizedString("isLtr"));

            // The background task posts the placement to the UI thread, waits 50 ms, then posts
            // the animation. The label's vertical translation moves to 120 px less than y over 550
            // ms, and it fades out over 500 ms after a 100 ms delay.
            await System.Threading.Tasks.Task.Run(delegate {
                Post(delegate {
                    priceTextView.SetX(x);
                    priceTextView.SetY(y);
                    priceTextView.Visibility = ViewStates.Visible;
                });
                
                Thread.Sleep(50);

                Post(delegate {
                    int transY = (y - 120);
                    priceTextView.Animate().SetDuration(550).TranslationY(transY).Start();
                    priceTextView.Animate().SetDuration(500).Alpha(0).SetStartDelay(100).Start();
                });
            });
        }

        private void LimitSpinnerQuantity()
        {
            int requiredQuantity = 90000; //for now we restrict to 90000

            // The cap of 100 wins over 90000, so the list holds 0 through 100 (101 entries), and
            // each entry's index equals its quantity.
            var limit = requiredQuantity < 100 ? requiredQuantity : 100;

            for (int i = 0; i <= limit; i++)
            {
                spinnerList.Add(i);
            }
        }

        //delegate methods
        public void Add(ScannedItem scannedItem, object sender)
        {
            // The touched control becomes the anchor for a later price animation, and any open
            // quantity popup is dismissed.
            if (sender is View)
            {
                setLastViewUsed(sender as View);
            }

            bagsManager.AddItem(scannedItem, 1);
        }

        public void Delete(ScannedItem scannedItem, bool shouldDeleteRow, object sender)
        {
            if (sender is View)
            {
                setLastViewUsed(sender as View);
            }
            bagsManager.DeleteItem(scannedItem, 1);
        }

        public void hideQuantitySpinner()
        {
            if (popUp != null)
            {
                popUp.Dismiss();
            }
        }

        /// <summary>
        /// Builds the quantity popup for the bag at position, sized from the real screen size; the
        /// view's context must be an Activity for the cast below.
        /// </summary>
        public void showQuantitySpinner(int position, object sender)
        {
            if (sender is View)
            {
                setLastViewUsed(sender as View);
            }

            var spinner = new ListView(Context);
            var spinnerAdapter = new ArrayAdapter<int>(Context, Resource.Layout.spinner_text_view, spinnerList);

            spinner.Adapter = spinnerAdapter;

            var bag = bagsManager.bagsModelInspector.Bags[position];

            Point p = new Point();
            (Context as Activity).WindowManager.DefaultDisplay.GetRealSize(p);

            popUp = new PopupWindow(this);

            popUp.ContentView = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.custom_spinner_view, null);

            int distFromTop;
            var screenRatio = ((double)p.Y / (double)p.X);
            var phoneRatio = 16.0 / 9.0;

            // A 16:9 screen puts the popup at 2/5 of the height, any other at 1/3. On a 1920 px
            // tall screen that is 768 or 640 px from the top.
            if (screenRatio == phoneRatio)
            {
                distFromTop = (int)(p.Y / 2.5);
            }
            else
            {
                distFromTop = (p.Y / 3);
            }

            // The popup starts 27 dp left of the screen center. The update below makes it 55 dp
            // wide and tall enough to end 75 dp above the bottom.
            popUp.ShowAtLocation(this, GravityFlags.NoGravity, (p.X / 2) - DpiToPixelConverter.Convert(27), distFromTop);

            popUp.OutsideTouchable = false;
            popUp.Touchable = true;
            popUp.Update(DpiToPixelConverter.Convert(55), (p.Y - distFromTop) - DpiToPixelConverter.Convert(75));

            var spinnerView = popUp.ContentView.FindViewById<ListView>(Resource.Id.spinnerListView);

            spinnerView.Adapter = spinnerAdapter;
            // Places the entry one below the bag's quantity 250 px from the list top: for a
            // quantity of 4, entry 3 sits there.
            spinnerView.SetSelectionFromTop(bag.quantity - 1, 250);

            popUp.Focusable = true;
            popUp.Update();

            spinnerView.OnItemClickListener = new BagsSpinnerItemClickListener(bag, this);
        }

        private void setLastViewUsed(View view)
        {
            popUp?.Dismiss();
            lastViewUsed = view;
        }
    }

    /// <summary>
    /// Applies a quantity picked in the popup to one bag and closes the popup. The view is held
    /// weakly so the listener does not keep it alive.
    /// </summary>
    public class BagsSpinnerItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
    {
        private ScannedItem bag;
        private WeakReference<BagsView> _weakMainView;

        public BagsSpinnerItemClickListener(ScannedItem selectedItem, BagsView mainView)
        {
            bag = selectedItem;
            _weakMainView = new WeakReference<BagsView>(mainView);
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (bag != null)
            {
                BagsView _mainView;
                _weakMainView.TryGetTarget(out _mainView);
                // The picked position is the new quantity, so the change is passed as a
                // difference: a bag at 3 with 5 picked gets +2, and picking 0 gives -3.
                _mainView.bagsManager.addQuantityFromSpinner(bag, position - bag.quantity);
                _mainView.hideQuantitySpinner();
            }
        }
    }

}
