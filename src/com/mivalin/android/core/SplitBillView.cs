/*
 * Builds one row per order item when the screen is created. Each row has buttons that pass the
 * item to ViewModel.Split and then redraw that row from the item's own fields. Done calls
 * ViewModel.ExecuteDone, and back is handed to ViewModel.ExecuteGoBack.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Split the bill: each order row shows its quantity and the part moved to the second bill,
    /// with buttons that move one unit either way; done goes on to payment.
    /// </summary>
    [Activity(Label = "SplitBillView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplitBillView : BaseView<SplitBillViewModel>
    {
        LinearLayout itemsLayout;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // BaseView does not set the layout, so it is set here, before setNavBar and any
            // FindViewById.
            SetContentView(Resource.Layout.view_split_bill);
            setNavBar();

            itemsLayout = FindViewById<LinearLayout>(Resource.Id.splitItemsLayout);
            // Rows are built once from the order at creation; items added to the order later get
            // no row.
            foreach (var scannedItem in ViewModel.GetSmartOrder().items)
            {
                addRow(scannedItem);
            }
            safeClickImposer.Impose(FindViewById(Resource.Id.splitBillDoneButton), ViewModel.ExecuteDone);
            overrideFonts(false, null);
        }

        void addRow(ScannedItem scannedItem)
        {
            var row = LayoutInflater.Inflate(Resource.Layout.split_bill_row, itemsLayout, false);
            row.FindViewById<TextView>(Resource.Id.splitItemNameTextView).Text = new ItemNameConverter().Convert(scannedItem.item);
            var quantity = row.FindViewById<TextView>(Resource.Id.splitItemQuantityTextView);
            var splitted = row.FindViewById<TextView>(Resource.Id.splitItemSplittedTextView);
            System.Action show = () =>
            {
                // The main column shows quantity minus splittedQuantity; for example, quantity 3
                // with 1 split shows 2 here and 1 in the split column.
                quantity.Text = (scannedItem.quantity - scannedItem.splittedQuantity).ToString();
                splitted.Text = scannedItem.splittedQuantity.ToString();
            };
            show();
            // The row is redrawn from the item after Split, so it shows whatever Split left in the
            // item's fields; Split gets false from this button and true from the other.
            row.FindViewById(Resource.Id.moveToSplitButton).SetOnClickListener(new OnClickListener(() => { ViewModel.Split(scannedItem, false); show(); }));
            row.FindViewById(Resource.Id.moveToMainButton).SetOnClickListener(new OnClickListener(() => { ViewModel.Split(scannedItem, true); show(); }));
            itemsLayout.AddView(row);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            safeClickImposer.Impose(FindViewById(Resource.Id.backLayout), OnBackPressed);
            RemoveTotals();
        }

        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation()) return;
            // backPressed is not set and Finish is not called here; closing the screen is left to
            // the view model.
            ViewModel.ExecuteGoBack();
        }
    }
}
