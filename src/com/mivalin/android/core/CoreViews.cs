/*
 * Provides row holders, list decorations and small bound views for the app's lists. Row holders
 * get their parts through RowParts, which builds any part a layout lacks, so populateViews and the
 * admin product row can set parts without null checks. MultipleCartsRecyclerView wires a
 * two-column grid, an adapter and a swipe helper in Initilize. A tap on a row's remove button and
 * a swipe of the row both end in ScanCartRowHolder.removeCart, which reads the current order and
 * pauses the scanner before asking IRemoveCart to act. CustomLinearLayout,
 * MultipleCartsRecyclerView and ScaleImageView each set their visibility in the setter of a bound
 * property.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Finds a row's part by its id name; a part the row's layout lacks is made and added to the
    /// row, so the holders below always have all their parts.
    /// </summary>
    static class RowParts
    {
        /// <summary>
        /// The id is resolved by name at runtime, so one holder works with layouts that may or may
        /// not define a part. If create is null, a missing part returns null. Otherwise a new view
        /// is made, given the resource id when the name exists, and appended to root when root is a
        /// ViewGroup; if root is not a ViewGroup, the view is returned unattached.
        /// </summary>
        public static T Find<T>(View root, string idName, Func<Context, T> create) where T : View
        {
            var id = root.Resources.GetIdentifier(idName, "id", root.Context.PackageName);
            // GetIdentifier gives 0 for an unknown name, and the lookup is then skipped. A view of
            // another type under that id also counts as missing, because the as-cast yields null.
            var found = id == 0 ? null : root.FindViewById(id) as T;
            if (found != null || create == null)
            {
                return found;
            }
            found = create(root.Context);
            if (id != 0)
            {
                // With the resource id set, a later Find by the same name on this root finds the
                // made view instead of making another.
                found.Id = id;
            }
            (root as ViewGroup)?.AddView(found);
            return found;
        }

        public static int DrawableId(Context context, string name)
        {
            // The name is lowered before lookup, so "Cart_Blue" looks up cart_blue. A null or
            // empty name gives 0, which populateViews treats as no image.
            return string.IsNullOrEmpty(name) ? 0 : context.Resources.GetIdentifier(name.ToLower(), "drawable", context.PackageName);
        }
    }

    /// <summary>
    /// Tag on a scanned item: the item has a promotion or reward.
    /// </summary>
    public class PromotionTagTextView : TextView
    {
        public PromotionTagTextView() : base(Application.Context)
        {
            Text = LanguageUtils.LocalizedString("promotionTag");
        }
    }

    /// <summary>
    /// Tag on a scanned item: it carries a security tag to be removed at the exit.
    /// </summary>
    public class SecurityTagTextView : TextView
    {
        public SecurityTagTextView() : base(Application.Context)
        {
            Text = LanguageUtils.LocalizedString("securityTag");
        }
    }

    /// <summary>
    /// Tag on a scanned item: it is sold only above an age, shown as "18+" when the age is known.
    /// </summary>
    public class AgeRestrictionTextView : TextView
    {
        public AgeRestrictionTextView() : base(Application.Context)
        {
            Text = LanguageUtils.LocalizedString("ageRestrictionTag");
        }

        /// <summary>
        /// Shows the given value followed by a plus, so "18" becomes "18+". The parameterless
        /// constructor shows the localized tag instead.
        /// </summary>
        public AgeRestrictionTextView(string value) : base(Application.Context)
        {
            Text = $"{value}+";
        }
    }

    /// <summary>
    /// A linear layout bound to a count: it hides while the count is zero.
    /// </summary>
    public class CustomLinearLayout : LinearLayout
    {
        private int hidden;

        public CustomLinearLayout(Context context) : base(context) { }
        public CustomLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int Hidden
        {
            get { return hidden; }
            set
            {
                hidden = value;
                // Any positive count shows the layout. Zero or a negative count hides it with
                // Gone, so it takes no space.
                Visibility = value > 0 ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }

    /// <summary>
    /// Divider between rows, none after the last row (the list's footer).
    /// </summary>
    public class FooterlessDividerItemDecoration : DividerItemDecoration
    {
        public FooterlessDividerItemDecoration(Context context, int orientation) : base(context, orientation)
        {
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // A view that has no adapter position gives -1, which also equals count - 1 when the
            // adapter is empty or missing.
            var position = parent.GetChildAdapterPosition(view);
            var count = parent.GetAdapter()?.ItemCount ?? 0;
            // The last adapter item gets zero offsets, so no room is reserved below it; with 5
            // items, that is position 4.
            if (position == count - 1)
            {
                outRect.Set(0, 0, 0, 0);
                return;
            }
            base.GetItemOffsets(outRect, view, parent, state);
        }
    }

    /// <summary>
    /// Even spacing around the cells of a grid with the given number of columns.
    /// </summary>
    public class MarginItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int margin;
        private readonly int spanCount;

        public MarginItemDecoration(int margin, int spanCount)
        {
            this.margin = margin;
            // A span count below 1 is raised to 1, so the modulo below never divides by zero.
            this.spanCount = Math.Max(1, spanCount);
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            var position = parent.GetChildAdapterPosition(view);
            var column = position % spanCount;
            // The margin is split between neighbours, so each inner gap and both outer edges equal
            // one margin. For example, with margin 12 and two columns, column 0 gets left 12 and
            // right 6, and column 1 gets left 6 and right 12; the gap between them is 6 + 6 = 12.
            outRect.Left = margin - column * margin / spanCount;
            outRect.Right = (column + 1) * margin / spanCount;
            // Only the first row gets a top margin. Every cell has a bottom margin, so rows are
            // one margin apart.
            outRect.Top = position < spanCount ? margin : 0;
            outRect.Bottom = margin;
        }
    }

    /// <summary>
    /// In the two-column cart grid a cart takes the whole row when the inspector says so.
    /// </summary>
    public class MultipleCartsSpanSizeLookup : GridLayoutManager.SpanSizeLookup
    {
        private readonly IMultipleCartsModelInspector inspector;

        public MultipleCartsSpanSizeLookup(IMultipleCartsModelInspector inspector)
        {
            this.inspector = inspector;
        }

        public override int GetSpanSize(int position)
        {
            // With no inspector, or when IsFullRow is true, every cell spans both columns of the
            // 2-column grid; otherwise each cell takes one. The answer is the same for every
            // position.
            return inspector == null || inspector.IsFullRow ? 2 : 1;
        }
    }

    /// <summary>
    /// A cart row: the cart image, its number in the order, the cart id, a check mark and a remove
    /// button. Subclasses adjust it per screen in setExtraUI.
    /// </summary>
    public abstract class MultipleCartsRowHolder : RecyclerView.ViewHolder
    {
        protected View backgroundView;
        protected View cartIdContainer;
        protected TextView cartIdTextView;
        protected View removeButton;
        protected ImageView cartImage;
        protected ImageView checkmarkImage;
        protected TextView rowNumber;

        protected MultipleCartsRowHolder(View itemView) : base(itemView)
        {
            // The background part is optional. Passing null for create means no view is made, so
            // without the part the row view itself gets the highlight stroke.
            backgroundView = RowParts.Find<View>(itemView, "backgroundView", null) ?? itemView;
            cartImage = RowParts.Find(itemView, "cartImage", c => new ImageView(c));
            rowNumber = RowParts.Find(itemView, "rowNumber", c => new TextView(c));
            cartIdContainer = RowParts.Find<View>(itemView, "cartIdContainer", c => new LinearLayout(c));
            // The id text is looked up inside its container, so a made text view is added to the
            // container, not to the row.
            cartIdTextView = RowParts.Find(cartIdContainer, "cartIdTextView", c => new TextView(c));
            checkmarkImage = RowParts.Find(itemView, "checkmarkImage", c => new ImageView(c));
            removeButton = RowParts.Find<View>(itemView, "removeButton", c => new Button(c) { Text = LanguageUtils.LocalizedString("remove") });
        }

        public void populateViews(MultipleCartsRow row, int position)
        {
            // When the name resolves to no drawable, the image view keeps whatever it showed
            // before.
            var image = RowParts.DrawableId(ItemView.Context, row.imageResource);
            if (image != 0)
            {
                cartImage.SetImageResource(image);
            }
            // Numbers are 1-based: the row at position 0 shows 1.
            rowNumber.Text = (position + 1).ToString();
            rowNumber.Visibility = row.showRowNumber ? ViewStates.Visible : ViewStates.Gone;
            checkmarkImage.Visibility = row.showCheckmark ? ViewStates.Visible : ViewStates.Gone;
            cartIdTextView.Text = row.cartId;
            // The id and the remove button are both hidden when the row has no cart id, so such a
            // row offers no removal.
            cartIdContainer.Visibility = string.IsNullOrEmpty(row.cartId) ? ViewStates.Gone : ViewStates.Visible;
            removeButton.Visibility = string.IsNullOrEmpty(row.cartId) ? ViewStates.Gone : ViewStates.Visible;
            setColors(row.highlighted);
            setExtraUI(row);
        }

        protected virtual void setExtraUI(MultipleCartsRow row)
        {
        }

        protected virtual void setColors(bool highlight)
        {
            // A highlight changes the number's text colour and, when the background is a
            // GradientDrawable, its 2-pixel border.
            var colorResource = highlight ? Resource.Color.MultipleCartsRowHighlightColor : Resource.Color.MultipleCartsRowRegularColor;
            // ContextCompat returns a packed ARGB int, which is wrapped here as a Color.
            var color = new Color(ContextCompat.GetColor(ItemView.Context, colorResource));
            rowNumber.SetTextColor(color);
            (backgroundView.Background as GradientDrawable)?.SetStroke(2, color);
        }
    }

    /// <summary>
    /// The carts list of the scan-carts screen: one row per cart of the order; its remove button,
    /// or a swipe of the row, asks the view model to take the cart off the order.
    /// </summary>
    public class MultipleCartsRecyclerView : RecyclerView, IMultipleCartListSize
    {
        private bool hasCarts;

        public MultipleCartsRecyclerView(Context context) : base(context) { }
        public MultipleCartsRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool HasCarts
        {
            get { return hasCarts; }
            set
            {
                hasCarts = value;
                // The list is visible only while there are carts; Gone makes it take no space
                // otherwise.
                Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public void Initilize(IMultipleCartListBinder binder, IRemoveCart cartRemover)
        {
            // The grid has two columns, and MultipleCartsSpanSizeLookup sets how many of them each
            // cell spans.
            var layoutManager = new GridLayoutManager(Context, 2);
            layoutManager.SetSpanSizeLookup(new MultipleCartsSpanSizeLookup(SmartResolver.GetInstance<IMultipleCartsModelInspector>()));
            SetLayoutManager(layoutManager);
            var adapter = new ScanCartsAdapter(cartRemover);
            SetAdapter(adapter);
            // The binder gets the adapter as the list source, and new rows arrive through its
            // Carts setter. bindDidScanCart gets this view as the IMultipleCartListSize target.
            binder.BindCartsList(adapter);
            binder.bindDidScanCart(this);
            // The helper lives as long as this list; a swipe reaches SwipeToRemove, which uses the
            // same adapter.
            new ItemTouchHelper(new SwipeToRemove(adapter)).AttachToRecyclerView(this);
        }

        // A swiped row slides back at once; the removal itself is confirmed by the view model's popup.
        private class SwipeToRemove : ItemTouchHelper.SimpleCallback
        {
            private readonly Adapter adapter;

            /// <summary>
            /// Drag flags are 0, so rows cannot be dragged; only left and right swipes are handled.
            /// </summary>
            public SwipeToRemove(Adapter adapter) : base(0, ItemTouchHelper.Left | ItemTouchHelper.Right)
            {
                this.adapter = adapter;
            }

            public override bool OnMove(RecyclerView recyclerView, ViewHolder viewHolder, ViewHolder target)
            {
                // Moving is refused, since no drag is enabled.
                return false;
            }

            public override void OnSwiped(ViewHolder viewHolder, int direction)
            {
                // The row is redrawn in place first, so it stays in the list; the cart goes only
                // if removeCart goes ahead.
                adapter.NotifyItemChanged(viewHolder.AdapterPosition);
                (viewHolder as ScanCartRowHolder).removeCart();
            }
        }

        private class ScanCartsAdapter : Adapter, IMultipleCartsListSource
        {
            private readonly IRemoveCart cartRemover;
            private List<MultipleCartsRow> carts = new List<MultipleCartsRow>();

            public ScanCartsAdapter(IRemoveCart cartRemover)
            {
                this.cartRemover = cartRemover;
            }

            public List<MultipleCartsRow> Carts
            {
                get { return carts; }
                // Assigning a list redraws every row. Changes made inside the same list are not
                // shown until a list is assigned again.
                set { carts = value; NotifyDataSetChanged(); }
            }

            public override int ItemCount => carts?.Count ?? 0;

            public override void OnBindViewHolder(ViewHolder holder, int position)
            {
                (holder as ScanCartRowHolder).bind(carts[position], position);
            }

            public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Rows come from the instruction-row layout; the base holder builds any part that
                // layout lacks.
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.multiple_carts_instruction_row, parent, false);
                return new ScanCartRowHolder(view, cartRemover);
            }
        }

        private class ScanCartRowHolder : MultipleCartsRowHolder
        {
            private readonly IRemoveCart cartRemover;
            private MultipleCartsRow row;

            public ScanCartRowHolder(View itemView, IRemoveCart cartRemover) : base(itemView)
            {
                this.cartRemover = cartRemover;
                // The button and a swipe both call removeCart.
                removeButton.Click += (s, e) => removeCart();
            }

            public void bind(MultipleCartsRow row, int position)
            {
                this.row = row;
                populateViews(row, position);
            }

            public void removeCart()
            {
                long cartId;
                var order = SmartResolver.GetInstance<ITransactionLifecycleManager>()?.GetSmartOrder();
                // Nothing happens without a bound row, a current order or a numeric cart id; for
                // example, a cart id "A12" fails the parse.
                if (row == null || order == null || !long.TryParse(row.cartId, out cartId))
                {
                    return;
                }
                // The scanner is paused before removal is requested. The completion passed is
                // empty, so nothing here resumes it.
                SmartResolver.GetInstance<IScannerManager>()?.Pause();
                // cartRemover gets the parsed cart id and the current order's id.
                cartRemover?.removeCart(cartId, order.id, () => { });
            }
        }
    }

    /// <summary>
    /// A product row of the admin order page.
    /// </summary>
    public class AdminOrderProductsViewHolder : RecyclerView.ViewHolder, IAdminProductsTabItemInfoExtenderRow
    {
        public ImageView itemImageView;
        public TextView itemNameTextView;
        public TextView extraInfoTextView;
        public TextView starterTextView;
        public TextView perUnitTextView;
        public SmartCurrencyTextView unitPriceTextView;
        public SmartCurrencyTextView itemPriceTextView;
        public TextView itemReliabilityTextView;

        public AdminOrderProductsViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            itemImageView = RowParts.Find(itemView, "itemImageView", c => new ImageView(c));
            itemNameTextView = RowParts.Find(itemView, "itemNameTextView", c => new TextView(c));
            extraInfoTextView = RowParts.Find(itemView, "extraInfoTextView", c => new TextView(c));
            starterTextView = RowParts.Find(itemView, "starterTextView", c => new TextView(c));
            perUnitTextView = RowParts.Find(itemView, "pricePerUnit", c => new TextView(c));
            unitPriceTextView = RowParts.Find(itemView, "unitPrice", c => new SmartCurrencyTextView(c));
            itemPriceTextView = RowParts.Find(itemView, "itemPrice", c => new SmartCurrencyTextView(c));
            itemReliabilityTextView = RowParts.Find(itemView, "itemReliabilityTextView", c => new TextView(c));
            // AdapterPosition is read at click time, so a recycled holder reports the row it
            // currently shows.
            itemView.Click += (s, e) => clickListener?.onSafeClick(itemView, AdapterPosition);
        }

        /// <summary>
        /// These getters serve IAdminProductsTabItemInfoExtenderRow: they give no colour override,
        /// and the extra-info label is never hidden.
        /// </summary>
        public TextView getExtraInfoTextView() => extraInfoTextView;
        public Color? getExtraInfoTextColor() => null;
        public bool isExtraInfoLabelHidden() => false;
        public TextView getPerUnitTextView() => perUnitTextView;
    }
}

namespace com.mivalin.android.core.Views.Image
{
    /// <summary>
    /// Shows an image given as file bytes (the invoice); it is hidden while there is none.
    /// </summary>
    public class ScaleImageView : ImageView
    {
        private byte[] rawImage;

        public ScaleImageView(Context context) : base(context) { }
        public ScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public byte[] RawImage
        {
            get { return rawImage; }
            set
            {
                rawImage = value;
                // A null or empty array clears the bitmap and makes the view Invisible, which
                // keeps its space, unlike Gone. Data that BitmapFactory cannot decode gives a null
                // bitmap, yet the view still turns visible.
                SetImageBitmap(value != null && value.Length > 0 ? BitmapFactory.DecodeByteArray(value, 0, value.Length) : null);
                Visibility = value != null && value.Length > 0 ? ViewStates.Visible : ViewStates.Invisible;
            }
        }
    }
}
