/*
 * Lists the offered bags in a RecyclerView and builds each row in code instead of from a layout.
 * Each holder keeps the bag it was last bound to. Its buttons, and a tap on the quantity, forward
 * that bag or the row's position to the adapter's buttonsDelegate, which makes the actual change.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// The bags offered at payment: each row shows the bag, its price and quantity, with buttons
    /// to add or remove one and a tap on the quantity to pick it from a list.
    /// </summary>
    public class BagsListAdapter : RecyclerView.Adapter
    {
        private readonly Context context;

        public IAddRemoveButtonsDelegate buttonsDelegate { get; set; }
        public List<ScannedItem> ItemsSource { get; set; }

        public BagsListAdapter(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// A list that is not set yet counts as empty.
        /// </summary>
        public override int ItemCount => ItemsSource?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each row is a plain LinearLayout, so its children line up horizontally; they are
            // added in the holder's constructor.
            return new BagRowHolder(new LinearLayout(parent.Context), this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as BagRowHolder).bind(ItemsSource[position]);
        }

        private class BagRowHolder : RecyclerView.ViewHolder
        {
            private readonly BagsListAdapter adapter;
            private readonly TextView name, quantity;
            private readonly SmartCurrencyTextView price;
            private ScannedItem bag;

            public BagRowHolder(LinearLayout row, BagsListAdapter adapter) : base(row)
            {
                this.adapter = adapter;
                var context = row.Context;
                name = new TextView(context);
                price = new SmartCurrencyTextView(context);
                var remove = new Button(context) { Text = "-" };
                quantity = new TextView(context);
                var add = new Button(context) { Text = "+" };
                // The children are added in the order name, price, minus, quantity, plus.
                foreach (var view in new View[] { name, price, remove, quantity, add })
                {
                    row.AddView(view);
                }
                FontsManager.Instance.overrideFonts(new List<View> { name, price, quantity }, false);
                // The handlers read the bag field at click time, so a recycled holder acts on the
                // bag it was bound to last. Before the first bind nothing happens, and minus does
                // nothing at quantity zero.
                remove.Click += (s, e) => { if (bag != null && bag.quantity > 0) adapter.buttonsDelegate?.Delete(bag, false, remove); };
                add.Click += (s, e) => { if (bag != null) adapter.buttonsDelegate?.Add(bag, add); };
                // The quantity tap passes AdapterPosition rather than the bag, so the delegate
                // finds the item by its current place in the list.
                quantity.Click += (s, e) => adapter.buttonsDelegate?.showQuantitySpinner(AdapterPosition, quantity);
            }

            public void bind(ScannedItem bag)
            {
                this.bag = bag;
                // A bag without item data shows its scanned barcode in place of a name.
                name.Text = bag.item?.name ?? bag.scannedBarcode;
                price.Money = bag.unitPrice;
                quantity.Text = bag.quantity.ToString();
            }
        }
    }
}
