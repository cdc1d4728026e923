/*
 * Fills admin order rows from a list of scanned items bound to the view model's ScannedItems. Each
 * row shows the item's image, name and weight statistics, plus a colored progress bar for how much
 * of it has been verified. The constructor resolves services, loads fonts and creates the binding,
 * so the context must be an AdminOrderView. Each new list triggers a full refresh and an attempt
 * to scroll to the last scanned barcode. The same attempt runs when the adapter is attached,
 * because scrolling needs the RecyclerView that attachment supplies.
 */
using System;
using Android.Content.Res;
using Android.Views;
using System.Collections.Generic;
using com.mivalin.android.core.admin;
using Android.Support.V7.Widget;
using Android.Content;
using Shared;
using MvvmCross.Binding.BindingContext;
using com.mivalin.android.core.sdk;
using global::Android.Widget;
using global::Android.Graphics;
using global::Android.Graphics.Drawables;
using Shared.MivaLin.Views.Converters;
using Android.Graphics.Drawables.Shapes;

namespace com.mivalin.android.core
{
	public class BindableGroupRecyclerAdapterAdmin : RecyclerView.Adapter
	{
		private const float FONT_FACTOR = 3f;
		private Context mContext;
		private RecyclerView mRecyclerView;
		private IClickListener clickListener;
		private IUserLifecycleManager userLifecycleManager;
		private ITransactionLifecycleManager transactionLifecycleManager;
		private List<ScannedItem> _itemsSource;
		public List<ScannedItem> ItemsSource
		{
			get
			{
				return _itemsSource;
			}

			set
			{
				_itemsSource = value;
				NotifyDataSetChanged();
				findItemAndScrollListTo();

			}
		}

		private Typeface regularFont;
		private Typeface boldFont;

		private AdminOrderView mainView => mContext as AdminOrderView;

		public BindableGroupRecyclerAdapterAdmin(Context context)
		{
			userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
			transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			mContext = context;
			regularFont = FontsManager.Instance.getTypeFace(context, false);
			boldFont = FontsManager.Instance.getTypeFace(context, true);

			clickListener = new RecyclerClickListener((view, position) =>
			{

			});

			mainView.CreateBinding(this)
				.For(x => x.ItemsSource)
				.To((AdminOrderRescanViewModel vm) => vm.ScannedItems)
				.Apply();
		}
		public override int ItemCount => ItemsSource.Count;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			ScannedItem scannedItem = ItemsSource[position];
			AdminOrderListViewHolder viewHolder = holder as AdminOrderListViewHolder;
            double scannedQty = scannedItem.quantity;
            double verifiedQty = scannedItem.adminVerificationQuantity;
			// Weighed items and virtual labels show a weight instead of a verified/scanned count.
			bool isWeight = scannedItem.weight > 0 || scannedItem.type == ScannedItemType.VirtualLabel;

			// Invisible, unlike Gone, keeps the code's space in the row while hiding it from
			// non-admin users.
			if (!userLifecycleManager.IsAdmin())
			{
				viewHolder.vscTv.Visibility = ViewStates.Invisible;
			}

			viewHolder.vscTv.Text = scannedItem.item.vsc;

            if (scannedItem.type == ScannedItemType.OFFLINE)
            {
                viewHolder.ivItemImage2.SetImageResource(Resource.Drawable.OfflineMode);
            }
            else
            {
                new ImageViewItemAssociator().associate(viewHolder.ivItemImage2, scannedItem.item);
            }
        
			// Average weight and standard deviation are rounded to two decimals, e.g. 1.23456
			// shows as w:1.23.
			viewHolder.avgWeightTv.Text = $"w:{Math.Round(scannedItem.item.avgWeight, 2)}";
			viewHolder.stdTv.Text = $"d:{Math.Round(scannedItem.item.stdDev, 2)}";

			viewHolder.tvItemName.Typeface = regularFont;
			viewHolder.tvItemName.TextSize = 18;
			viewHolder.tvItemName.Text = new ItemNameConverter().Convert(scannedItem.item);

			viewHolder.qtyLayout.Visibility = ViewStates.Visible;
			// Sets the quantity area to 80 dp, converted to pixels for this screen's density.
			viewHolder.qtyLayout.LayoutParameters.Width = convertDpToPixel(80, mContext);
            // A new clip drawable is made on each bind. The progress bar sets its level from the
            // progress, so only the filled share of the rectangle is painted, in the color chosen
            // below.
            var gradientDrawable = new ShapeDrawable(new RectShape());
            var progressDrawable = new ClipDrawable(gradientDrawable, GravityFlags.Left, ClipDrawableOrientation.Horizontal);
            viewHolder.progressBar.ProgressDrawable = progressDrawable;

			if (isWeight)
			{
                var uom = UnitOfMeasureUtils.GetFormattableWeightWithUomString(UnitOfMeasure.Kg);
                var formattedString = string.Format(uom, UnitOfMeasureUtils.GetScannedItemDisplayableWeight(scannedItem));
                viewHolder.tvQuantity.Text = formattedString;
                viewHolder.tvQuantity.Typeface = regularFont;
                viewHolder.tvQuantity.TextSize = 20;
                viewHolder.tvQuantity.RequestLayout();

                // Weighed items have no partial state: unverified shows a short red sliver
                // (progress 4), and any verified quantity shows a full green bar.
                if (verifiedQty == 0)
                {
                    gradientDrawable.Paint.Color = Color.HSVToColor(new[] { 0f, 1f, 1f });
                    viewHolder.progressBar.Progress = 0;
                    viewHolder.progressBar.Progress = 4;
                }
                else
                {
                    gradientDrawable.Paint.Color = Color.HSVToColor(new[] { 120f, 1f, 1f });
                    viewHolder.progressBar.Progress = 0;
                    viewHolder.progressBar.Progress = 100;
                }
            }
			else
			{
                viewHolder.tvQuantity.Text = verifiedQty.ToString() + "/" + scannedQty.ToString();
				viewHolder.tvQuantity.Typeface = regularFont;
				viewHolder.tvQuantity.TextSize = 20;
				viewHolder.tvQuantity.RequestLayout();

                // The verified share sets both hue and length. Example: 3 of 4 verified gives
                // 0.75, hue 90 (between red at 0 and green at 120) and progress 75. Nothing
                // verified gives 0, which is raised to 4 so a red sliver stays visible.
                double division = verifiedQty / scannedQty;
                gradientDrawable.Paint.Color = Color.HSVToColor(new[] { (float)division * 120f, 1f, 1f });
                int convertedProgress = (int)(division * 100);
                viewHolder.progressBar.Progress = 0;
                viewHolder.progressBar.Progress = convertedProgress == 0 ? 4 : convertedProgress;
            }
        }

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_admin, parent, false);    
			return new AdminOrderListViewHolder(itemView, clickListener);
		}

		/// <summary>
		/// Multiplies dp by the display density and rounds, e.g. 80 dp at density 2.0 is 160 px.
		/// </summary>
		int convertDpToPixel(float dp, Context c)
		{
			float density = c.Resources.DisplayMetrics.Density;
			return (int)Math.Round(dp * density);
		}

		/// <summary>
		/// Does nothing until a RecyclerView is attached. Leading zeros are stripped from both
		/// barcodes before comparing, so 00123 matches 123. On the first match it clears the stored
		/// last barcode and item id, so the scroll happens once per scan, and then scrolls to that
		/// item's pos value.
		/// </summary>
		private bool findItemAndScrollListTo()
		{
			if (mRecyclerView == null)
				return false;
			string barcode = transactionLifecycleManager.GetLastScannedBarcode();
			foreach (ScannedItem item in this._itemsSource)
			{
				string scannedBarcode = item.scannedBarcode.TrimStart('0');
				barcode = barcode.TrimStart('0');
				if (barcode.Equals(scannedBarcode))
				{
					transactionLifecycleManager.ClearLastScannedBarcode();
                    transactionLifecycleManager.ClearLastScannedItemId();
                    mRecyclerView.SmoothScrollToPosition(item.pos);
					return true;
				}
			}
            return false;
        }

		/// <summary>
		/// Stores the RecyclerView needed for scrolling, then runs the scroll for any list that was
		/// bound before attachment.
		/// </summary>
		public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
		{
			base.OnAttachedToRecyclerView(recyclerView);
			this.mRecyclerView = recyclerView;
			if (_itemsSource != null)
				findItemAndScrollListTo();
		}
	}
}
