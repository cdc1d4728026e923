/*
 * Drives a RecyclerView list of scanned items, with one extra footer row after the last item. The
 * row at ClickedRowPosition is shown expanded, with a layout chosen by the item's type, and every
 * other row uses the collapsed layout. Setting ItemsSource compares the new count with lastCount,
 * sends targeted insert or remove notifications, scrolls to and selects the last scanned item, and
 * then schedules a full refresh about 350 ms later. In offline mode it does a full refresh at once
 * and matches the scanned item by barcode. Binding row 0 can play a swipe hint that reveals a
 * trash background; it plays once per transaction and is guarded by isAnimatingRow.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core
{
	public class BindableGroupRecyclerAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Receives quantity, add and remove taps from expanded unit rows and the deletion from
		/// DeleteItemInPosition. The Add and Delete taps call it without a null check, so it must
		/// be set before unit rows can be tapped.
		/// </summary>
		public Shared.IAddRemoveButtonsDelegate buttonsDelegate;

		/// <summary>
		/// Held weakly so the adapter does not keep the activity alive. Every lookup casts the
		/// target to MainActivity.
		/// </summary>
		WeakReference<Context> _weakContext;
		
		/// <summary>
		/// Assigned in OnAttachedToRecyclerView. It supplies the layout manager, the scrolling and
		/// the resources used while binding.
		/// </summary>
		protected RecyclerView baseRecyclerView;
		/// <summary>
		/// Item count seen at the previous ItemsSource assignment. itemsSourceChanged compares it
		/// with the new count to tell whether the list grew or shrank.
		/// </summary>
		protected int lastCount = 0;
		/// <summary>
		/// Position recorded by DeleteItemInPosition, or -1 when there is none. The next shrink of
		/// the list consumes it and resets it to -1.
		/// </summary>
		int itemIndexDeleted = -1;
		/// <summary>
		/// Index of the expanded row, with -1 meaning no row is expanded. As an auto property it
		/// starts at 0, so row 0 is expanded until something changes it.
		/// </summary>
		public int ClickedRowPosition
		{
			get;
			set;
		}

		/// <summary>
		/// Kept in the transaction lifecycle manager rather than on the adapter, so anything
		/// sharing that manager sees whether the swipe hint has already played.
		/// </summary>
		private bool didAnimateRow
		{
			get
			{
				return transactionLifecycleManager.DidAnimateSwipeFirstRow;
			}
			set
			{
				transactionLifecycleManager.DidAnimateSwipeFirstRow = value;
			}
		}

		IClickListener clickListener;
		/// <summary>
		/// True while the swipe hint sequence is running. canContinueAnimation requires it, so
		/// clearing it makes each pending step abort and restore the row.
		/// </summary>
		bool isAnimatingRow = false;
		Typeface regularFont;
		Typeface boldFont;
		private Shared.IUserLifecycleManager userLifecycleManager = Shared.SmartResolver.GetInstance<Shared.IUserLifecycleManager>();
		private Shared.ITransactionLifecycleManager transactionLifecycleManager = Shared.SmartResolver.GetInstance<Shared.ITransactionLifecycleManager>();

		/// <summary>
		/// Leaves the context, listener and fonts unset, so subclasses using it must not rely on
		/// them.
		/// </summary>
		protected BindableGroupRecyclerAdapter()
		{
		}

		/// <summary>
		/// Both fonts are loaded once here and reused for every bind.
		/// </summary>
		public BindableGroupRecyclerAdapter(Context context, IClickListener listener = null)
		{
			_weakContext = new WeakReference<Context>(context);
			clickListener = listener;
			regularFont = FontsManager.Instance.getTypeFace(context, false);
            boldFont = FontsManager.Instance.getTypeFace(context, true);
		}

		protected List<Shared.ScannedItem> _itemsSource;
		public virtual List<Shared.ScannedItem> ItemsSource
		{
			get
			{
				return _itemsSource;
			}
			set
			{
				// True only when no list has been assigned before.
				var firstInsert = _itemsSource == null;

				// A hint that started but has not finished is stopped by clearing isAnimatingRow.
				// Its pending steps then reset the row at their next check, and because
				// didAnimateRow is still false the hint can start again.
				if(!firstInsert && !didAnimateRow && isAnimatingRow) {
					isAnimatingRow = false;
				}

				_itemsSource = value;
				(baseRecyclerView as BindableGroupRecyclerView)?.RemoveDeleteButtonFromSwipedPos();
				Context context;
				_weakContext.TryGetTarget(out context);
				var mainActivity = context as MainActivity;

				// Uses the activity's view model flag when the context is a MainActivity, and
				// falls back to the static BaseViewModel flag otherwise.
				var lastActionWasOffline = mainActivity?.ViewModel.LastActionWasOffline ?? BaseViewModel.lastOperationOffline;
				if(lastActionWasOffline)
				{
					// The offline path does a full refresh and resets the deletion index, so a
					// stale index cannot apply to a later update.
					NotifyDataSetChanged();
					lastCount = _itemsSource.Count;
					itemIndexDeleted = -1;
					offlineFindItemAndScrollListTo();
					return;
				}

				// The first assignment only records the count and sends no notification here.
				if(firstInsert)
				{
					lastCount = _itemsSource?.Count ?? 0;
				}
				else 
				{
					itemsSourceChanged();
				}
			}
		}

		/// <summary>
		/// Positions at or past ItemsSource.Count are the footer, because ItemCount adds one. For
		/// example, with 3 items position 3 is the footer. Only the clicked row gets a selected
		/// layout; OFFLINE and any unlisted type use the department layout.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			if(position >= ItemsSource.Count)
			{
				return (int)RowTypes.FOOTER_VIEW;
			}

			var item = ItemsSource[position];
			RowTypes rowType;

			if(ClickedRowPosition == position)
			{
				switch(item.type)
				{
					case ScannedItemType.UNIT:
						rowType = RowTypes.SELECTED_UNIT_ITEM;
						break;
					case ScannedItemType.WEIGHTED:
						rowType = RowTypes.SELECTED_WEIGHTED_ITEM;
						break;
					case ScannedItemType.DEPARTMENT:
					case ScannedItemType.OFFLINE:
						rowType = RowTypes.SELECTED_DEPARTMENT_ITEM;
						break;
					case ScannedItemType.FIXED_QUANTITY:
						rowType = RowTypes.SELECTED_FIXED_QUANTITY_ITEM;
						break;
					default:
						rowType = RowTypes.SELECTED_DEPARTMENT_ITEM;
						break;
				}
			}else{
				rowType = RowTypes.COLLAPSED_ITEM;
			}

			return (int)rowType;
		}

		/// <summary>
		/// Inflates a layout and wraps it in the matching holder. A view type outside RowTypes
		/// returns null.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView;
			RecyclerView.ViewHolder viewHolder;

			switch((RowTypes)viewType)
			{
				case RowTypes.COLLAPSED_ITEM:
					itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_collapsed, parent, false);
					viewHolder = new CollapsedRowTemplate(itemView, clickListener);
					break;
				case RowTypes.SELECTED_UNIT_ITEM:
					itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_unit_item, parent, false);
					viewHolder = new SelectedRegularRowTemplate(itemView, clickListener);
					break;
				case RowTypes.SELECTED_WEIGHTED_ITEM:
					itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_weighted_item, parent, false);
					viewHolder = new SelectedWeightedRowTemplate(itemView, clickListener);
					break;
				case RowTypes.SELECTED_DEPARTMENT_ITEM:
					itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_department_item, parent, false);
					viewHolder = new DepartmentRowTemplate(itemView, clickListener);
					break;
				case RowTypes.SELECTED_FIXED_QUANTITY_ITEM:
					itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_fixed_qty_item, parent, false);
					viewHolder = new SelectedFixedQuantityRowTemplate(itemView, clickListener);
					break;
				case RowTypes.FOOTER_VIEW:
					itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_footer, parent, false);
					viewHolder = new FooterViewTemplate(itemView);
					break;
				default:
					return null;
			}

			return viewHolder;
		}

		/// <summary>
		/// Holders are recycled, so every field that varies between items is set or hidden on each
		/// bind. The footer has nothing to bind.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if(holder is FooterViewTemplate) return;

			var item = ItemsSource[position];
			var rowHolder = holder as BaseRowTemplate;
			setItemName(rowHolder, item);

			// Hidden first so that a recycled holder does not keep extra info from an earlier
			// item.
			var extraInfoTextView = rowHolder.getExtraInfoTextView();
			if(extraInfoTextView != null)
			{
				extraInfoTextView.Visibility = ViewStates.Gone;
			}

			if(holder is CollapsedRowTemplate collapsedHolder)
			{
				populateCollapsedRowViewHolder(collapsedHolder, item, regularFont);
			}
			else if(holder is SelectedRegularRowTemplate unitHolder)
			{
				populateUnitItemRowViewHolder(unitHolder, item, regularFont, boldFont, position);
			}
			else if(holder is SelectedWeightedRowTemplate weightedHolder)
			{
				populateWeightedItemRowViewHolder(weightedHolder, item, regularFont, boldFont, position);
			}
			else if(holder is DepartmentRowTemplate departmentHolder)
			{
				populateDepartmentItemRowViewHolder(departmentHolder, item, regularFont, boldFont, position);
			}
			else if(holder is SelectedFixedQuantityRowTemplate fixedQtyHolder)
			{
				populateFixedQtyItemRowViewHolder(fixedQtyHolder, item, regularFont, boldFont, position);
			}

			// OFFLINE items get a fixed image; all others have their image associated from the
			// item.
			if(item.type == ScannedItemType.OFFLINE)
			{
				rowHolder.itemImage.SetImageResource(Resource.Drawable.OfflineMode);
			}else{
				new ImageViewItemAssociator().associate(rowHolder.itemImage, item.item);
			}

			// Invisible rather than Gone keeps the row's layout the same for admins and other
			// users.
			if(userLifecycleManager.IsAdmin())
			{
				rowHolder.vsc.Typeface = regularFont;
				rowHolder.vsc.Text = item.item.vsc;
				rowHolder.vsc.Visibility = ViewStates.Visible;
			}else{
				rowHolder.vsc.Visibility = ViewStates.Invisible;
			}

			// The null-conditional call skips this step when no extender delegate resolves.
			Shared.SmartResolver.GetInstance<IItemRowInfoExtenderGeneralViewDelegate>()?.Initilize(rowHolder, item);

			// Runs last so that the hint acts on a fully populated row.
			animateRow(rowHolder, position);
		}

		protected void setItemName(BaseRowTemplate holder, Shared.ScannedItem item)
		{
			holder.itemName.Text = new Shared.MivaLin.Views.Converters.ItemNameConverter().Convert(item.item);
		}

		/// <summary>
		/// Shows the tag indicator when any one of deposit, age restriction, security tag or
		/// promotions is set.
		/// </summary>
		void populateBaseRowViewHolder(BaseRowTemplate holder, Shared.ScannedItem item)
		{
			if(item.hasDeposit || item.ageRestriction || item.tagged || item.hasPromos)
			{
				holder.tagIndicator.Visibility = ViewStates.Visible;
				return;
			}

			holder.tagIndicator.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Weighted items show their weight with a kg unit, and all other types show the quantity.
		/// The unused views are hidden so that recycled holders stay consistent.
		/// </summary>
		protected virtual void populateCollapsedRowViewHolder(CollapsedRowTemplate holder, Shared.ScannedItem item, Typeface regularFont)
		{
			holder.itemName.Typeface = regularFont;

			if(item.type == ScannedItemType.WEIGHTED)
			{
				holder.weightTv.Typeface = regularFont;
				holder.weightTv.Text = UnitOfMeasureUtils.GetScannedItemDisplayableWeight(item);
				holder.weightUnitTv.Text = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kg));
				holder.tvQuantity.Visibility = ViewStates.Gone;
				holder.weightTv.Visibility = ViewStates.Visible;
				holder.weightUnitTv.Visibility = ViewStates.Visible;
			}else{
				holder.tvQuantity.Typeface = regularFont;
				holder.tvQuantity.Text = string.Format("{0}", item.quantity);
				holder.weightTv.Visibility = ViewStates.Gone;
				holder.weightUnitTv.Visibility = ViewStates.Gone;
				holder.tvQuantity.Visibility = ViewStates.Visible;
			}

			populateBaseRowViewHolder(holder, item);
		}

		/// <summary>
		/// The click closures capture the item and position from this bind. The quantity spinner
		/// receives the position, while add and remove receive the item itself.
		/// </summary>
		protected void populateUnitItemRowViewHolder(SelectedRegularRowTemplate viewHolder, Shared.ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
		{
			populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);

			viewHolder.quantitySelector.Typeface = boldFont;
			viewHolder.quantitySelector.Text = string.Format("{0}", item.quantity);
			viewHolder.quantitySelector.SetOnClickListener(new OnClickListener(() =>
			{
				buttonsDelegate?.showQuantitySpinner(position, viewHolder.quantitySelector);
			}));

			// The tint is reapplied on every bind and needs baseRecyclerView to be attached.
			var buttonsColor = new Color(ContextCompat.GetColor(baseRecyclerView.Context, Resource.Color.MainItemsMinusAndPlusButtonsColor));

			viewHolder.addButton.SetOnClickListener(new OnClickListener(() =>
			{
				buttonsDelegate.Add(item, viewHolder.addButton);
			}));
			viewHolder.addButton.Background.SetColorFilter(buttonsColor, PorterDuff.Mode.SrcAtop);

			viewHolder.removeButton.SetOnClickListener(new OnClickListener(() =>
			{
				buttonsDelegate.Delete(item, false, viewHolder.removeButton);
			}));
			viewHolder.removeButton.Background.SetColorFilter(buttonsColor, PorterDuff.Mode.SrcAtop);
		}

		/// <summary>
		/// Shows the per-gram label and the weight in kg for weighted items.
		/// </summary>
		protected void populateWeightedItemRowViewHolder(SelectedWeightedRowTemplate viewHolder, Shared.ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
		{
			populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);

			viewHolder.tvPerUnit.Text = UnitOfMeasureUtils.GetPerUomStringShort(UnitOfMeasure.Gr);
			viewHolder.tvWeight.Typeface = boldFont;
			viewHolder.tvWeightUnit.Typeface = regularFont;
			viewHolder.tvWeightUnit.Text = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kg));
			viewHolder.tvWeight.Text = UnitOfMeasureUtils.GetScannedItemDisplayableWeight(item);
		}

		/// <summary>
		/// Department rows show only the total sale price, after the shared expanded fields.
		/// </summary>
		protected void populateDepartmentItemRowViewHolder(DepartmentRowTemplate viewHolder, Shared.ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
		{
			populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);

			viewHolder.itemPrice.Money = item.salePrice.totalPrice;
		}

		/// <summary>
		/// The quantity is wrapped in brackets, for example 6 becomes "[6]".
		/// </summary>
		protected void populateFixedQtyItemRowViewHolder(SelectedFixedQuantityRowTemplate viewHolder, Shared.ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
		{
			populateExpandedRowViewHolder(viewHolder, item, regularFont, boldFont, position);

			viewHolder.quantityTextView.Typeface = boldFont;
			viewHolder.quantityTextView.Text = string.Format("[{0}]", item.quantity);
		}

		/// <summary>
		/// Fills the fields shared by all expanded layouts. unitPrice and tvPerUnit are optional
		/// views in some layouts and are null-checked. Own items hide both prices and set them to
		/// zero. Offline items show zero. Otherwise itemPrice is the price minus the sum of the
		/// rewards' reductions: a price of 10.00 with rewards of 1.50 and 0.50 shows 8.00.
		/// </summary>
		void populateExpandedRowViewHolder(SelectedRowTemplate holder, Shared.ScannedItem item, Typeface regularFont, Typeface boldFont, int position)
		{
			try
			{
				// Needs a MainActivity with a cart counter. If that fails, the exception is logged
				// and binding carries on.
				updateTotalItemsSize();
			}
			catch(Exception ex)
			{
				Console.WriteLine("Critical error occured during scanning an item and not being on mainActivity ", ex);
			}

			holder.itemName.Typeface = boldFont;

			var hasPromos = item.hasPromos;
			// A deposit counts only when the flag is set and a deposit item is present.
			var hasDeposit = item.hasDeposit && item.depositItem != null;
			var hasRewards = item.rewards != null && item.rewards.Count > 0;
			// Promotions are left out of hasTags; a row with promotions alone takes the else-if
			// branch below.
			var hasTags = hasDeposit || hasRewards || item.tagged || item.ageRestriction;

			if(item.item.isOwn)
			{
				if(holder.unitPrice != null)
				{
					holder.unitPrice.Money = 0d;
					holder.unitPrice.Visibility = ViewStates.Invisible;
				}
				holder.itemPrice.Money = 0d;
				holder.itemPrice.Visibility = ViewStates.Invisible;
				if(holder.tvPerUnit != null)
				{
					holder.tvPerUnit.Visibility = ViewStates.Invisible;
				}
			}else{
				if(holder.unitPrice != null)
				{
					holder.unitPrice.Visibility = ViewStates.Visible;
				}
				holder.itemPrice.Visibility = ViewStates.Visible;
				if(holder.tvPerUnit != null)
				{
					holder.tvPerUnit.Visibility = ViewStates.Visible;
				}

				if(item.type == ScannedItemType.OFFLINE)
				{
					if(holder.unitPrice != null)
					{
						holder.unitPrice.Money = 0d;
					}
					holder.itemPrice.Money = 0d;
				}else{
					double rewardsTotal = 0d;
					if(hasRewards)
					{
						rewardsTotal = item.rewards.Sum(r => r.reductionPrice);
					}

					if(holder.unitPrice != null)
					{
						holder.unitPrice.Money = item.unitPrice;
					}
					holder.itemPrice.Money = item.price - rewardsTotal;
				}
			}

			// Cleared on every bind because a recycled holder still carries the tag views of its
			// previous item.
			holder.tagsLayout.RemoveAllViews();

			if(hasTags)
			{
				holder.tagsLayout.Visibility = ViewStates.Visible;
			}
			else if(hasPromos)
			{
				holder.tagsLayout.Visibility = ViewStates.Invisible;
				holder.tagsLayout.AddView(new PromotionTagTextView());
			}
			else
			{
				holder.tagsLayout.Visibility = ViewStates.Gone;
			}

			if(hasPromos)
			{
				holder.tvPromo.Typeface = boldFont;
				// Assumes promotions has at least one entry whenever hasPromos is set, and shows
				// only the first description.
				holder.tvPromo.Text = item.promotions[0]?.description;
				holder.tvPromo.Visibility = ViewStates.Visible;
			}else{
				holder.tvPromo.Visibility = ViewStates.Gone;
			}

			if(hasRewards)
			{
				holder.tagsLayout.AddView(new PromotionTagTextView());
			}

			if(hasDeposit)
			{
				holder.tvDeposit.Typeface = regularFont;
				// The deposit total is the deposit price times the quantity, for example 0.25 × 4
				// = 1.00.
				holder.depositAmount.Money = item.depositItem.price * item.quantity;
				holder.tvDeposit.Visibility = ViewStates.Visible;
				holder.depositAmount.Visibility = ViewStates.Visible;
			}else{
				holder.depositAmount.Money = 0d;
				holder.tvDeposit.Visibility = ViewStates.Gone;
				holder.depositAmount.Visibility = ViewStates.Gone;
			}

			if(item.tagged)
			{
				holder.tagsLayout.AddView(new SecurityTagTextView());
			}

			if(item.ageRestriction)
			{
				var ageRestrictionValue = item.ageRestrictionValue;
				AgeRestrictionTextView ageRestrictionView;
				// A zero value gives the default age view. Otherwise the value is formatted with
				// up to two decimals, so 18 becomes "18" and 16.5 becomes "16.5".
				if(ageRestrictionValue == 0d)
				{
					ageRestrictionView = new AgeRestrictionTextView();
				}else{
					ageRestrictionView = new AgeRestrictionTextView(ageRestrictionValue.ToString("0.##"));
				}
				holder.tagsLayout.AddView(ageRestrictionView);
			}

			if(holder.tvPerUnit != null)
			{
				holder.tvPerUnit.Typeface = regularFont;
			}

			populateBaseRowViewHolder(holder, item);
		}

		/// <summary>
		/// A null list counts as growth. lastCount is updated before any notification is sent. A
		/// shrink first handles the deletion. When a last scanned id exists, the list scrolls to
		/// that item; if the item is not found but the list grew, an insert at the top is assumed,
		/// and in every other case the whole list refreshes.
		/// </summary>
		void itemsSourceChanged()
		{
			var itemsListCountIncreased = _itemsSource != null ? lastCount < _itemsSource.Count : true;
			var itemsListCountDecreased = _itemsSource != null ? lastCount > _itemsSource.Count : false;

			lastCount = _itemsSource != null ? _itemsSource.Count : 0;

			var lastItemId = transactionLifecycleManager.GetLastScannedItemId();

			if(itemsListCountDecreased)
			{
				itemDeletedFromActiveOrder();
			}

			if(lastItemId.HasValue)
			{
				var foundItem = findItemAndScrollListTo(lastItemId.Value, itemsListCountIncreased);
				if(foundItem) return;

				if(itemsListCountIncreased)
				{
					itemInsertedToActiveOrder();
					notifyChangesAfterItemAddOrRemoved();
				}else{
					NotifyDataSetChanged();
				}
			}else{
				NotifyDataSetChanged();
			}
		}

		/// <summary>
		/// A linear search by id. Weighted items scroll to the top and others to item.pos. The last
		/// scanned markers are cleared so the same scan does not scroll the list again on the next
		/// update.
		/// </summary>
		bool findItemAndScrollListTo(long lastId, bool itemInserted)
		{
			foreach (var item in _itemsSource) 
			{
				if(lastId == item.id)
				{
					transactionLifecycleManager.ClearLastScannedBarcode();
                    transactionLifecycleManager.ClearLastScannedItemId();

					if(item.type == ScannedItemType.WEIGHTED)
					{
						scrollToPosition(0, itemInserted);
					}else{
						scrollToPosition(item.pos, itemInserted);
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The range refresh runs before ClickedRowPosition moves to 0, so the previously expanded
		/// row and the row after it rebind while it is still the clicked position, if visible.
		/// </summary>
		void itemInsertedToActiveOrder()
		{
			NotifyItemInserted(0);
			customNotifyItemRangeChanged(2);
			ClickedRowPosition = 0;
		}

		/// <summary>
		/// With a known index, the removal is animated and the clicked row is adjusted. For
		/// example, clicked 5 with deleted 2 becomes 4, and clicked 2 with deleted 2 becomes -1.
		/// With an unknown index the selection is cleared and the whole list refreshes.
		/// </summary>
		void itemDeletedFromActiveOrder()
		{
			if(itemIndexDeleted != -1)
			{
			   NotifyItemRemoved(itemIndexDeleted);
				if(ClickedRowPosition != -1)
				{
					if(ClickedRowPosition == itemIndexDeleted) {
						ClickedRowPosition = -1;
					} else if(ClickedRowPosition > itemIndexDeleted) {
						ClickedRowPosition --;
					}
				}
				itemIndexDeleted = -1;
				notifyChangesAfterItemAddOrRemoved();
			}else{
				ClickedRowPosition = -1;
                NotifyDataSetChanged();
			}
		}

		/// <summary>
		/// The index is recorded before the delegate runs, so the next shrink of ItemsSource can
		/// animate this removal. The call passes true and no view.
		/// </summary>
		public void DeleteItemInPosition(int position)
		{
			itemIndexDeleted = position;
			ScannedItem item = ItemsSource[position];
		    buttonsDelegate?.Delete(item, true, null);
		}

		/// <summary>
		/// Forwards the position to the view model, which requires the context to be a
		/// MainActivity.
		/// </summary>
		public void OverridePrice(int position)
        {
			Context context;
			_weakContext.TryGetTarget(out context);
			var mainActivity = context as MainActivity;
			mainActivity.ViewModel.overridePrice(position);                        
        }

		/// <summary>
		/// The dimension resource in pixels is divided by density to give dp. At three or more
		/// characters the text drops to 65%, for example 20 dp becomes 13 dp.
		/// </summary>
		void updateTotalItemsSize()
		{
			Context context;
            _weakContext.TryGetTarget(out context);

            var tvCartCounter = (context as MainActivity).FindViewById<TextView>(Resource.Id.tvCartCounter);
            var dimension = (Int32)(baseRecyclerView.Context.Resources.GetDimension(Resource.Dimension.navbarTotaltemsInCartText)
                                    / baseRecyclerView.Context.Resources.DisplayMetrics.Density);


            if (tvCartCounter.Text.Length >= 3)
            {
                var dimensionFactor = (float)dimension * 0.65f;

                tvCartCounter.SetTextSize(ComplexUnitType.Dip, dimensionFactor);
            }
            else
            {
                tvCartCounter.SetTextSize(ComplexUnitType.Dip, dimension);
            }

		}

		/// <summary>
		/// An insert refreshes 2 rows and a change refreshes 1. As with inserts at the top, the
		/// range refresh uses the old ClickedRowPosition before the new one is set. A delayed full
		/// refresh follows the scroll.
		/// </summary>
		void scrollToPosition(int position, bool itemInserted)
		{
			int itemCount;
			if(itemInserted) {
				NotifyItemInserted(position);
				itemCount = 2;
			} else{
				NotifyItemChanged(position);
				itemCount = 1;
			}

			customNotifyItemRangeChanged(itemCount);

			ClickedRowPosition = position;
			baseRecyclerView.SmoothScrollToPosition(position);

			notifyChangesAfterItemAddOrRemoved();
		}

		/// <summary>
		/// Rebinds only when the clicked row is on screen. The cast requires a LinearLayoutManager.
		/// </summary>
		void customNotifyItemRangeChanged(int itemCount)
		{
			LinearLayoutManager mLayoutManager = (LinearLayoutManager)baseRecyclerView.GetLayoutManager();
			var firstPosition = mLayoutManager.FindFirstVisibleItemPosition();
			var lastPosition = mLayoutManager.FindLastVisibleItemPosition();

			if (ClickedRowPosition != -1 && ClickedRowPosition >= firstPosition && ClickedRowPosition <= lastPosition) {
				NotifyItemRangeChanged(ClickedRowPosition, itemCount);
			}
		}

		/// <summary>
		/// Plays only for row 0, only while the hint has not played and only when no hint is
		/// running. After 500 ms a trash background is added behind the row. After a further 1000
		/// ms the content slides 80 dp over 500 ms, then slides back after 530 ms. After another
		/// 530 ms the hint is marked done and the background is removed. Every step rechecks
		/// canContinueAnimation and resets the row if it fails.
		/// </summary>
		void animateRow(BaseRowTemplate holder, int position)
		{

			Action compeletion = () =>
			{
				isAnimatingRow = false;
			};

			if (position == 0 && !didAnimateRow && !isAnimatingRow)
			{
				isAnimatingRow = true;
				Task.Delay(500).ContinueWith ((t0) => {
                     
					Context mContext;
                    _weakContext.TryGetTarget(out mContext);
                    var mainView = mContext as MainActivity;

                    RelativeLayout removeItemLayout = null;
					ImageView removeItemImage = null;
                    mainView.RunOnUiThread(() =>
                    {                        
						if(!canContinueAnimation(holder)) {
							compeletion();
							return;
						}


                        // Index 0 places the background under the row's existing content, so it is
                        // revealed only as the content slides.
                        removeItemLayout = new RelativeLayout(mContext);
                        removeItemLayout.Background = ContextCompat.GetDrawable(mContext, Resource.Drawable.delete_background_layout);

                        removeItemImage = new ImageView(mContext);
                        var layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
                        layoutParams.AddRule(LayoutRules.AlignParentEnd);
                        layoutParams.AddRule(LayoutRules.CenterVertical);

                        layoutParams.MarginEnd = DpiToPixelConverter.Convert(25);
                        removeItemImage.SetImageResource(Resource.Drawable.TrashCanSmall);
                        removeItemLayout.AddView(removeItemImage, layoutParams);

                        holder.rootLayout.AddView(removeItemLayout, 0, new FrameLayout.LayoutParams(
                            FrameLayout.LayoutParams.MatchParent,
                            FrameLayout.LayoutParams.MatchParent));
                    });

                    int duration = 500;

                    int xTranslationInPixels = DpiToPixelConverter.Convert(80);

                    // The localized value is parsed with Boolean.Parse, which throws unless it
                    // reads as true or false.
                    bool isLTR = Boolean.Parse(LanguageUtils.LocalizedString("isLtr"));

                    // The slide goes left in left-to-right layouts and right otherwise, so the
                    // content uncovers the end-aligned trash icon.
                    var translation = isLTR ? -xTranslationInPixels : xTranslationInPixels;
					
                    int sleepTime = 1000;

                    // This delay starts right after the UI action is posted, not after that action
                    // runs.
                    Task.Delay(sleepTime).
					ContinueWith(async (t) => {

						if(!canContinueAnimation(holder)) {
							compeletion();
							resetSwipeHint(mainView, holder, removeItemLayout);
							return;
						}

                        await Task.Run(() => {
							if(!canContinueAnimation(holder)) {
								compeletion();
								return;
							}

							mainView.RunOnUiThread(() =>
							{
								if (!canContinueAnimation(holder))
								{
									compeletion();
									return;
								}

								holder.constraintLayout.Animate().
								   TranslationX(translation).
								   SetDuration(duration).
								   Start();
							});
						});

						// The extra 30 ms lets the slide-out end before the slide-back starts.
						await Task.Delay(TimeSpan.FromMilliseconds(duration + 30)).ContinueWith((t1) => {

							if(!canContinueAnimation(holder)) {
								compeletion();
								resetSwipeHint(mainView, holder, removeItemLayout);
								return;
							}

							mainView.RunOnUiThread(() => {
								if(!canContinueAnimation(holder)) {
									compeletion();
									resetSwipeHint(mainView, holder, removeItemLayout);
									return;
								}

								holder.constraintLayout.Animate().
								TranslationX(0).
								SetDuration(duration).
								Start();
							});
						});

						await Task.Delay(TimeSpan.FromMilliseconds(duration + 30)).ContinueWith((t2) => {

							if(!canContinueAnimation(holder)) {
								compeletion();
								resetSwipeHint(mainView, holder, removeItemLayout);
								return;
							}

							mainView.RunOnUiThread(() => {
								// The hint is marked as done even if it was cut short, so it will
								// not play again in this transaction.
								didAnimateRow = true;

								if(!canContinueAnimation(holder)) {
									compeletion();
									resetSwipeHint(mainView, holder, removeItemLayout);
									return;
								}

								// Removes the background after a completed hint.
								if(removeItemLayout != null) 
								{
									removeItemLayout.RemoveAllViews();
									holder
									  .rootLayout.RemoveView(removeItemLayout);
									removeItemLayout = null;
								}
								removeItemImage = null;
							});
						});
                    }); 
				});                
			}
		}

		/// <summary>
		/// Every condition must hold: the hint is still flagged as running, the row views exist,
		/// and the activity is alive and not finishing.
		/// </summary>
		bool canContinueAnimation(BaseRowTemplate holder)
		{
			Context context;
            _weakContext.TryGetTarget(out context);
            var mainView = context as MainActivity;

			return isAnimatingRow
				&& holder != null
				&& holder.rootLayout != null
				&& mainView != null
				&& !mainView.IsFinishing
				&& !mainView.IsDestroyed;
		}

		/// <summary>
		/// Cancels any running slide, snaps the content back to 0 and removes the background. Null
		/// checks cover a background that was never created.
		/// </summary>
		private void resetSwipeHint(MainActivity mainView, BaseRowTemplate holder, RelativeLayout removeItemLayout)
		{
			mainView?.RunOnUiThread(() =>
			{
				if(holder?.constraintLayout != null)
				{
					holder.constraintLayout.Animate().Cancel();
					holder.constraintLayout.TranslationX = 0;
				}
				if(removeItemLayout != null)
				{
					removeItemLayout.RemoveAllViews();
					holder?.rootLayout?.RemoveView(removeItemLayout);
				}
			});
		}

		/// <summary>
		/// Waits 350 ms on a pool thread, then refreshes everything on the UI thread, which gives
		/// targeted insert and remove animations time to play first.
		/// </summary>
		async void notifyChangesAfterItemAddOrRemoved()
		{
			await Task.Run(() => {
				Thread.Sleep(350);

				Context context;
                _weakContext.TryGetTarget(out context);
                var mainView = context as MainActivity;
				mainView.RunOnUiThread(() => NotifyDataSetChanged());
			});
		}

        /// <summary>
        /// A match needs an equal barcode and ids that are either both null or equal. No
        /// notification is sent here because the offline caller has already refreshed. With no
        /// barcode recorded it returns false.
        /// </summary>
        protected bool offlineFindItemAndScrollListTo()
        {
            var barcode = transactionLifecycleManager.GetLastScannedBarcode();
			var id = transactionLifecycleManager.GetLastScannedItemId();

            if (barcode == null) return false;

            foreach (var item in _itemsSource)
            {
                if (barcode.Equals(item.scannedBarcode) && 
                  ((id == null && item.id == null) || (id != null && item.id != null && id.Equals(item.id))))
                {
                    transactionLifecycleManager.ClearLastScannedBarcode();
					transactionLifecycleManager.ClearLastScannedItemId();

					var position = item.type == ScannedItemType.WEIGHTED ? 0 : item.pos;

                    ClickedRowPosition = position;
                    baseRecyclerView.SmoothScrollToPosition(position);

					return true;
                }
            }

            return false;
        }


		/// <summary>
		/// Must run before expanded rows bind or any scrolling is requested, since both use
		/// baseRecyclerView.
		/// </summary>
		public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
		{
			baseRecyclerView = recyclerView;
		
			base.OnAttachedToRecyclerView(recyclerView);
		}

		/// <summary>
		/// The extra one is the footer row; a null list has no rows at all, not even the footer.
		/// </summary>
		public override int ItemCount
		{
			get
			{
				if(ItemsSource != null) {
					return ItemsSource.Count + 1;
				}else{
					return 0;
				}
			}
		}

		/// <summary>
		/// Drops the held references so the list and views can be collected once disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this._itemsSource = null;
				this._weakContext = null;
				this.baseRecyclerView = null;
				this.clickListener = null;
			}

			base.Dispose(disposing);
		}
	}
}
