/*
 * Hosts two portrait checkout screens and their list adapters. VerifyMultipleCartsView shows a
 * two-span cart grid bound to the view model's cart inspector and a continue button that runs
 * VerifyCart. KnownItemsView lists scanned items: add, delete and quantity-popup actions go to the
 * view model, which pushes changes back through the refreshTable and refreshRow bindings, and a
 * floating price label flies toward the total. SpinnerItemClickListener turns a popup choice into
 * a quantity delta. SectionsRecyclerViewAdapter flattens sections into one position range where
 * each section is a header followed by its rows.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using System;
using Android.Support.V7.Widget;
using Shared;
using System.Collections.Generic;
using static Android.Widget.AdapterView;
using MvvmCross.Platforms.Android.Views;
using Android.Text;
using Android.Views;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Android.Content.PM;
using Android.Runtime;
using Android.Graphics;
using System.Threading.Tasks;
using System.Threading;
using Android.Animation;

namespace com.mivalin.android.core
{
	/// <summary>
	/// Screen for placing carts; every field here is filled by bindViews in OnCreate, and the
	/// bindings and recycler setup that follow rely on them.
	/// </summary>
	[Activity(Label = "VerifyMultipleCartsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerifyMultipleCartsView : MenuableActivity<VerifyMultipleCartsViewModel>, IMultipleCartListBinder
    {
        TextView placeCartTextView;
        Android.Widget.Button continueButton;
        RecyclerView cartsRecycler;

		/// <summary>
		/// The incoming value is a format string: {0} receives the cart index wrapped in bold tags
		/// and {1} the continue text, and the result is rendered as HTML. With "Place cart {0},
		/// then tap {1}", index "2" and "Continue", it becomes "Place cart &lt;b&gt;2&lt;/b&gt;,
		/// then tap Continue". The getter returns the view model's raw text, not the formatted one.
		/// </summary>
		public string PlaceCartInstructionText
        {
            set
            {
                var instructionText = value;
                var cartNumberText = ViewModel.getCartIndexText();
                var continueText = ViewModel.ContinueText;
                instructionText = string.Format(instructionText, ("<b>" + cartNumberText + "</b>"), continueText);
   				placeCartTextView.TextFormatted = Html.FromHtml(instructionText);
            }
            get { return ViewModel.PlaceCartInstructionText; }
        }

        /// <summary>
        /// Builds a grid whose per-position span sizes come from MultipleCartsSpanSizeLookup over
        /// the resolved cart inspector. It then hands the new adapter to the binder so the cart
        /// list binding targets that adapter.
        /// </summary>
        void setupRecycler(IMultipleCartListBinder binder)
        {
			var layoutManager = new GridLayoutManager(this, 1);

			var c = Shared.SmartResolver.GetInstance<IMultipleCartsModelInspector>();

			layoutManager.SetSpanSizeLookup(new MultipleCartsSpanSizeLookup(c));
			// The manager is created with one span and then widened to two, so the lookup's span
			// sizes are measured out of two columns.
			layoutManager.SpanCount = 2;

			cartsRecycler.SetLayoutManager(layoutManager);
		
			var multipleCartsRecyclerAdapater = new MultipleCartsValidationRecyclerAdapter();
			cartsRecycler.SetAdapter(multipleCartsRecyclerAdapater);

			// In OnCreate the binder is this activity, so BindCartsList ties the adapter's Carts
			// to the view model's multipleCartsModelInspector.Carts.
			binder.BindCartsList(multipleCartsRecyclerAdapater);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // bindViews must come first, because setupRecycler and the bindings below use the
            // fields it assigns.
            bindViews();
            setupRecycler(this);
            // Applying this binding runs the PlaceCartInstructionText setter, which writes to
            // placeCartTextView, so that view has to be found already.
            this.CreateBinding(this).For(v => v.PlaceCartInstructionText).To((VerifyMultipleCartsViewModel vm) => vm.PlaceCartInstructionText).Apply();
            this.CreateBinding(continueButton).For(b => b.Text).To((VerifyMultipleCartsViewModel vm) => vm.ContinueText).Apply();
            safeClickImposer.Impose(continueButton, () => ViewModel.VerifyCart.Execute(null));
        }

        void bindViews()
        {
			continueButton = FindViewById<Android.Widget.Button>(Resource.Id.continueButton);
			placeCartTextView = FindViewById<TextView>(Resource.Id.placeCartTextView);
			cartsRecycler = FindViewById<RecyclerView>(Resource.Id.cartsRecyclerView);

		}

	    public override void OnBackPressed()
	    {
		    // Only the first accepted press is acted on: once backPressed is set, later presses
		    // return early. A false result from onInterceptBackNavigation also cancels the press.
		    // Otherwise the checkout navigator steps back and this activity is finished.
		    if (backPressed || !onInterceptBackNavigation())
			    return;
		    backPressed = true;
		    var navigator = Shared.SmartResolver.GetInstance<Shared.IBaseCheckoutNavigator>();
		    navigator.NavigateBack();
		    this.Finish();
	    }

		protected override void OnPause()
		{
			base.OnPause();

			System.GC.Collect();
		}

		protected override void OnDestroy()
		{
			// Bindings are cleared before the base teardown so none of them keep writing into
			// views that are being destroyed.
			this.ClearAllBindings();

			base.OnDestroy();
		}

        public void BindCartsList(IMultipleCartsListSource source)
        {
            this.CreateBinding(source).For(s => s.Carts).To<VerifyMultipleCartsViewModel>(vm => vm.multipleCartsModelInspector.Carts).Apply();
        }

		public void bindDidScanCart(IMultipleCartListSize multipleCartsRecyclerView)
		{
		
		}

		protected override int getContentView()
		{
			return Resource.Layout.view_verify_multiple_carts;
		}
	}

	/// <summary>
	/// Screen listing scanned items with per-row add and remove buttons and a quantity popup. The
	/// last view that raised an action is kept as the origin for the price animation.
	/// </summary>
	[Activity(Label = "KnownItemsView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class KnownItemsView : MenuableActivity<KnownItemsViewModel>, IAddRemoveButtonsDelegate
	{
		KnownItemsRecyclerAdapter adapter;
		Android.Views.View animationView;
		TextView instructionTextView;
		Android.Widget.Button doneButton;
		PopupWindow popUp;
		List<int> spinnerList;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			setNavBar();
		
			overrideFonts();

			var instructionImage = FindViewById<ImageView>(Resource.Id.instructionImage);
			instructionTextView = FindViewById<TextView>(Resource.Id.instructionTextView);
			doneButton = FindViewById<Android.Widget.Button>(Resource.Id.doneButton);

			instructionImage.SetImageResource(Resource.Drawable.cart_with_bags);
			// The instruction text is assigned once here rather than bound, so later changes to
			// InstructionText are not shown.
			instructionTextView.Text = ViewModel.InstructionText;

			safeClickImposer.Impose(doneButton, ViewModel.DoneButtonClicked);
			
			setupRecyclerView();
		}

	    public override void OnBackPressed()
	    {
		    if (backPressed || !onInterceptBackNavigation())
			    return;
		    backPressed = true;
		    ViewModel.GoBack();
	    }

		void overrideFonts()
		{
			var fontsManager = FontsManager.Instance;
			fontsManager.overrideFonts (new List<Android.Views.View> {instructionTextView, doneButton}, false);
		}

		/// <summary>
		/// Each total view on the nav bar is optional. A currency binding is created only for the
		/// views that exist, against Price, TotalGrossPrice and TotalReductionPrice.
		/// </summary>
		void bindTotals()
		{
			var totalVatIncludedTextView = topNavBarView?.getTotalVatIncludedTextView();
			var totalVatExcludedTextView = topNavBarView?.getTotalVatExcludedTextView();
			var totalDiscountTextView = topNavBarView?.getTotalDiscountTextView();

			if (totalVatIncludedTextView != null)
				this.CreateBinding(totalVatIncludedTextView).For(tv => tv.Currency).To((KnownItemsViewModel vm) => vm.Price).Apply();

			if (totalVatExcludedTextView != null)
				this.CreateBinding(totalVatExcludedTextView).For(tv => tv.Currency).To((KnownItemsViewModel vm) => vm.TotalGrossPrice).Apply();

			if (totalDiscountTextView != null)
				this.CreateBinding(totalDiscountTextView).For(tv => tv.Currency).To((KnownItemsViewModel vm) => vm.TotalReductionPrice).Apply();
		}

		/// <summary>
		/// The adapter is created before the bindings because the refreshTable and refreshRow
		/// setters use it. spinnerList is filled here before any popup can read it.
		/// </summary>
		void setupRecyclerView()
		{
			var recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler);
			adapter = new KnownItemsRecyclerAdapter(this);
			recyclerView.SetBackgroundColor(Android.Graphics.Color.White);
			adapter.buttonsDelegate = this;

			// These properties act as triggers: their getters return constants, and each value the
			// view model pushes runs the setter's refresh logic.
			this.CreateBinding(this).For(v => v.refreshTable).To((KnownItemsViewModel vm) => vm.ItemsChanged).Apply();
			this.CreateBinding(this).For(v => v.refreshRow).To((KnownItemsViewModel vm) => vm.RefreshRow).Apply();

			spinnerList = new List<int>();
			LimitSpinnerQuantity();

			recyclerView.SetAdapter(adapter);
			var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
			recyclerView.SetLayoutManager(layoutManager);
		}

		/// <summary>
		/// Puts a new currency label over the tapped view, then moves it toward the VAT-included
		/// total while fading it out. A null view, as before any add or delete sets animationView,
		/// skips the animation.
		/// </summary>
		public async void animatePrice(Android.Views.View view, string priceTxt)
		{
			if(view == null)
				return;

			SmartCurrencyTextView priceTextView = new SmartCurrencyTextView(this);
			var priceInDouble = 0.0;
			// If parsing fails, priceInDouble ends up 0.0, so the label shows a zero amount.
			Double.TryParse(priceTxt, out priceInDouble);
			priceTextView.Money = priceInDouble;

			int[] location = new int[2];
			view.GetLocationOnScreen(location);
			int xLocation = location[0];
			int yLocation = location[1];

			priceTextView.SetTextSize(Android.Util.ComplexUnitType.Dip, 24);
			priceTextView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

			Android.Widget.RelativeLayout layout = FindViewById<Android.Widget.RelativeLayout>(Resource.Id.TitleLayout);
			layout.AddView(priceTextView);

			priceTextView.Visibility = Android.Views.ViewStates.Invisible; 
			// bool.Parse throws unless the localized value reads "true" or "false"
			// (case-insensitive).
			var isLtr = bool.Parse(LanguageUtils.LocalizedString("isLtr"));
			// The worker thread only sleeps. Every view change is posted back with RunOnUiThread,
			// in two separate steps.
			await Task.Run(() =>
			{
				RunOnUiThread(() =>
				{
					var topLayout = FindViewById<Android.Views.View>(Resource.Id.topLayout);
					var topLayoutHeight = topLayout.Height;
					priceTextView.SetX(xLocation);
					// The screen Y is shifted up by topLayout's height to place the label within
					// the layout it was added to.
					priceTextView.SetY(yLocation - topLayoutHeight);
					priceTextView.Visibility = Android.Views.ViewStates.Visible;

				});
				// The sleep runs on the worker thread, so the UI stays responsive. The second
				// block then reads the label's measured Width and Height.
				Thread.Sleep(50);
				RunOnUiThread(() =>
				{
					var endPrice = FindViewById<SmartCurrencyTextView>(Resource.Id.totalVatIncludedTextView);
					int[] endLocation = new int[2];
					endPrice.GetLocationInWindow(endLocation);
					var scale = isLtr ? 1 : -1;
					// Targets the horizontal centre of the total: with endLocation[0] = 600, an
					// end width of 200 and a label width of 100, this gives 600 + 100 − 50 = 650.
					// In right-to-left layouts it is negated to −650.
					var endPointX = (endLocation[0] + endPrice.Width / 2 - priceTextView.Width / 2) * scale;
					// With endLocation[1] = 40, an end height of 60 and a label height of 40, the
					// target Y is 40 − 30 − 10 = 0.
					var endPointY = endLocation[1] - endPrice.Height / 2 - priceTextView.Height / 4;

					// TranslationX and TranslationY animate to these values as absolute
					// translations, not as offsets added to the current position.
					priceTextView.Animate().SetDuration(750).TranslationY(endPointY).TranslationX(endPointX).Start();
					priceTextView.Animate().SetDuration(700).Alpha(0).SetStartDelay(100).Start();
				});
			});
		}

		/// <summary>
		/// The view model pushes −1 for "no change". Any other value reloads the whole list, not
		/// just one row. That value also goes to the view model to decide whether to animate, and
		/// to get the price difference shown.
		/// </summary>
		public int refreshRow
		{
			get { return 0; }
			set { 
			   	if (value != -1)
			    {
					adapter.NotifyDataSetChanged();
						if(ViewModel.shouldAnimateItemsPrice(value))
						   animatePrice(animationView, ViewModel.getPriceDifferenceForQuantityChange(value).ToString());
				}
			}   	
		}

		/// <summary>
		/// Each write reloads ItemsSource from ViewModel.Items and hides the instruction while the
		/// items are null. It enables the done button per enableConfirmation, dimming it to 0.4
		/// alpha when disabled.
		/// </summary>
		public bool refreshTable
		{
			get { return false; }
			set {
				adapter.ItemsSource = ViewModel.Items;
				// The first list (fetched after the recycler was laid out empty) is shown too.
				adapter.NotifyDataSetChanged();
                var shouldEnableConfirmationButton = ViewModel.enableConfirmation();
				if (ViewModel.Items == null)
				{
					 instructionTextView.Visibility = Android.Views.ViewStates.Gone;
				}
				else
				{
					instructionTextView.Visibility = Android.Views.ViewStates.Visible;
				}
				doneButton.Enabled = shouldEnableConfirmationButton;
				doneButton.Alpha = shouldEnableConfirmationButton ? 1f : 0.4f;
				}
		}
		/// <summary>
		/// Records the sender as the animation origin and closes any open quantity popup before
		/// adding a single unit.
		/// </summary>
		public void Add(ScannedItem scannedItem, object sender)
		{
			if (sender is Android.Views.View)
				animationView = sender as Android.Views.View;
			if(popUp != null)
				popUp.Dismiss();
			ViewModel.AddItem(scannedItem, 1);
		}

		public void Delete(ScannedItem scannedItem, bool shouldRemoveAll, object sender)
		{
			if (sender is Android.Views.View)
				animationView = sender as Android.Views.View;
         if(popUp != null)
	         popUp.Dismiss();
			// Removes a single unit through the view model.
			ViewModel.DeleteItem(scannedItem, 1);
		}

	    /// <summary>
	    /// Shows a narrow popup list of quantities anchored near the horizontal centre. For an
	    /// exactly 16:9 screen such as 1920x1080, offsetY = 1920 / 2.5 = 768. Any other ratio, for
	    /// example 2340x1080, uses Y / 3 = 780.
	    /// </summary>
	    public  void showQuantitySpinner(int position, object sender)
		{
			if (sender is Android.Views.View)
				animationView = sender as Android.Views.View;
            if(popUp != null)
	            popUp.Dismiss();
            var listView = new ListView(this);
			var adapter = new ArrayAdapter<int>(this, Resource.Layout.spinner_text_view, spinnerList);
			listView.Adapter = adapter;
			var item = ViewModel.Items[position];
			var displaySize = new Point();
			WindowManager.DefaultDisplay.GetRealSize(displaySize);

			popUp = new PopupWindow(this);
			popUp.ContentView = LayoutInflater.Inflate(Resource.Layout.custom_spinner_view, null);
			int offsetY;
			if((double)displaySize.Y/displaySize.X == 16/9.0)
				offsetY = (int)(displaySize.Y / (2.5));
			else
				offsetY = (displaySize.Y/ 3);
           
			var contentLayout = FindViewById<Android.Views.ViewGroup>(Resource.Id.contentLayout);
			// The popup's left edge sits 27 dp left of the screen centre, and its height is set
			// below to whatever remains under offsetY minus 75 dp.
			popUp.ShowAtLocation(contentLayout, Android.Views.GravityFlags.NoGravity, displaySize.X/2 - convertDpToPixel(27), offsetY);
			popUp.OutsideTouchable = false;
			popUp.Touchable = true;
			popUp.Update(convertDpToPixel(55), displaySize.Y - offsetY - convertDpToPixel(75));
			var spinnerListView = popUp.ContentView.FindViewById<ListView>(Resource.Id.spinnerListView);
			spinnerListView.Adapter = adapter;
			// List entries equal their positions, so with quantity 5 the row showing 4 is placed
			// 250 px from the top, leaving the current quantity just below it.
			spinnerListView.SetSelectionFromTop(item.quantity - 1, 250);
			popUp.Focusable = true;
			popUp.Update();
			spinnerListView.OnItemClickListener = new SpinnerItemClickListener(item, this);

		}


		public void hideQuantitySpinner()
		{
			if(popUp != null)
				popUp.Dismiss();
		}

		/// <summary>
		/// The limit works out to min(90000, 100) = 100, so the list holds 0 through 100 inclusive
		/// (101 entries), each entry equal to its own position.
		/// </summary>
		void LimitSpinnerQuantity()
		{
			int  limit = 90000;
            limit = limit < 100 ? limit : 100;
			for (var i = 0; i <= limit; i++)
				spinnerList.Add(i);
		}

		protected override int getContentView()
		{
			return Resource.Layout.view_known_items;
		}
	}

	/// <summary>
	/// Holds the item the popup was opened for, and keeps only a weak reference to the activity so
	/// the listener does not keep it alive.
	/// </summary>
	public class SpinnerItemClickListener : Java.Lang.Object, IOnItemClickListener
	{
		ScannedItem selectedItem;
		WeakReference<KnownItemsView> _weakMainView;
		public SpinnerItemClickListener(ScannedItem selectedItem, KnownItemsView mainView)
		{
			this.selectedItem = selectedItem;
			_weakMainView = new WeakReference<KnownItemsView>(mainView);
		}

		public void OnItemClick(AdapterView parent, Android.Views.View view, int position, long id)
		{
			if (selectedItem != null)
			{
				KnownItemsView mainView;
				_weakMainView.TryGetTarget(out mainView);
				// Because a position equals the quantity shown, the delta is the chosen value
				// minus the current one. From quantity 3, choosing 7 adds 4 and choosing 1 adds
				// −2.
				mainView.ViewModel.addQuantityFromSpinner(selectedItem, position - selectedItem.quantity);
				mainView.hideQuantitySpinner();
			}
		}
	}

	/// <summary>
	/// Single-type list of scanned items backed by ItemsSource, which reports zero items while the
	/// source is null.
	/// </summary>
	public class KnownItemsRecyclerAdapter : BindableGroupRecyclerAdapter
	{

		Android.Graphics.Typeface regularFont;
		Android.Graphics.Typeface boldFont;

		public override int ItemCount
		{
			get
			{
				if(ItemsSource != null)
				{
					return ItemsSource.Count;
				}
				return 0;
			}

		}

        public override System.Collections.Generic.List<ScannedItem> ItemsSource
		{
            get => _itemsSource;

			// The setter chooses when to notify. Going from a list to null notifies, while null to
			// null does nothing. An offline result notifies, records lastCount and scrolls to the
			// item. A first non-null list only records lastCount, and any later list notifies.
			set
			{
				var wasNull = _itemsSource == null;
                _itemsSource = value;
				if(_itemsSource == null)
				{
					if(!wasNull)
						NotifyDataSetChanged();
				}
				else
				{
					if (BaseViewModel.lastOperationOffline)
					{
						NotifyDataSetChanged();
						lastCount = _itemsSource.Count;
						offlineFindItemAndScrollListTo();
					}
					else if (wasNull)
						lastCount = _itemsSource.Count;
					else
						NotifyDataSetChanged();
				}
			}
		}

		public KnownItemsRecyclerAdapter(Android.Content.Context context) : base(context, null)
		{
			regularFont = FontsManager.Instance.getTypeFace(context, false);
			boldFont = FontsManager.Instance.getTypeFace(context, true);
		}

		/// <summary>
		/// Every row uses the same view type, so one row layout serves all positions.
		/// </summary>
		public override int GetItemViewType(int position)
		{             
                return 1;
         }

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
            var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_unit_item, parent, false);
            return new SelectedRegularRowTemplate(v, null);
		}


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var itemForPosition = ItemsSource[position];
			var selectedHolder = holder as SelectedRegularRowTemplate;

            setItemName(selectedHolder, itemForPosition);

			// Offline items get a fixed offline image. Other items have their picture resolved
			// from the item through ImageViewItemAssociator.
			if (itemForPosition.type == ScannedItemType.OFFLINE)
			{
				selectedHolder.itemImage.SetImageResource(Resource.Drawable.OfflineMode);
			}
			else
			{
				var imageViewItemAssociator = new ImageViewItemAssociator();
				imageViewItemAssociator.associate(selectedHolder.itemImage, itemForPosition.item);
			}

            // The vsc part of the shared row template is always hidden in this list.
            selectedHolder.vsc.Visibility = Android.Views.ViewStates.Gone; 

			populateUnitItemRowViewHolder(selectedHolder, itemForPosition, regularFont, boldFont, position);
		}
	}

	/// <summary>
	/// Flattens sections into positions with a header before each section's rows. Sections of 2 and
	/// 3 rows give header 0 at position 0, rows at 1–2, header 1 at 3, rows at 4–6, and ItemCount
	/// 7.
	/// </summary>
	public abstract class SectionsRecyclerViewAdapter : RecyclerView.Adapter
	{
		public abstract int SectionCount { get; }

		/// <summary>
		/// ItemCount and binding are sealed, so subclasses describe their data only through the
		/// abstract section members.
		/// </summary>
		public sealed override int ItemCount { get { return getItemsCount(); } }

		private int getItemsCount()
		{
			var count = 0;
			for (var section = 0; section < SectionCount; section++)
			{
				var sectionRows = numberOfItemsInSection(section);
				count += 1;
				count += sectionRows;
			}
			return count;
		}

		/// <summary>
		/// Binding is chosen by the holder's class: headers find their section by matching running
		/// totals, and rows are turned into a section and an in-section index.
		/// </summary>
		public sealed override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if (holder is HeaderViewHolder)
			{
				var cummulativeRows = 0;
				for (var section = 0; section < SectionCount; section++)
				{
					if (cummulativeRows == position)
					{
						bindHeaderForSection(holder as HeaderViewHolder, section);
						return;
					}
					else
					{
						cummulativeRows += numberOfItemsInSection(section);
						cummulativeRows += 1; // for section itself
					}
				}
			}
			else if (holder is RowViewHolder)
			{

				var cummulativeRows = 0;
				var section = 0;
				var dataIndex = 0;
				for (var sectionIterator = 0; sectionIterator < SectionCount; sectionIterator++)
				{
					var previousCummulativeRows = cummulativeRows;

					cummulativeRows += 1; // for section itself
					cummulativeRows += numberOfItemsInSection(sectionIterator);

					if (cummulativeRows > position)
					{
						section = sectionIterator;
						// With sections of 2 and 3 rows, position 5 passes section 0 (total 3),
						// then stops at section 1 (total 7). That gives dataIndex 5 − 3 − 1 = 1.
						dataIndex = position - previousCummulativeRows - 1;
						break;
					}
				}
				
				bindRow(holder as RowViewHolder, dataIndex, section);

			}
		}

		public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// Negative view types mark headers and are decoded as −viewType − 1. Non-negative
			// values are section indexes passed on to OnCreateRow.
			if (viewType < 0)
			{
				var section = (-viewType) - 1;
				return OnCreateHeader(parent, section);
			}
			else
			{
				return OnCreateRow(parent, viewType);
			}
		}

		/// <summary>
		/// Header positions return negative values and row positions return their section index.
		/// With sections of 2 and 3 rows, position 1 gives 0 and position 4 gives 1. Positions past
		/// the last section fall back to 0.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			if (position == 0)
			{
				return -1;
			}

			var cummulativeRows = 0;
			for (var section = 0; section < SectionCount; section++)
			{
				cummulativeRows += 1; // for section itself
				cummulativeRows += numberOfItemsInSection(section);

				if (cummulativeRows == position)
				{
					return -(section + 1);
				}
				else if (cummulativeRows > position)
				{
					return section;
				}
			}
			return 0;

		}

		/// <summary>
		/// Called once per section on every ItemCount, bind and view-type lookup, so each of those
		/// walks all sections.
		/// </summary>
		public abstract int numberOfItemsInSection(int section);

		public abstract void bindHeaderForSection(HeaderViewHolder holder, int section);

		public abstract void bindRow(RowViewHolder holder, int position, int section);

		public abstract HeaderViewHolder OnCreateHeader(ViewGroup parent, int section);

		public abstract RowViewHolder OnCreateRow(ViewGroup parent, int section);
	}
}
