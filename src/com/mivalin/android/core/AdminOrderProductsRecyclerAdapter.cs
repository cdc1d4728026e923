/*
 * Binds scanned items to product rows in a vertical RecyclerView and adds one invisible footer row
 * after them. Data comes in through SetupData. GetItemViewType picks the row kind from the
 * position, OnCreateViewHolder inflates the matching layout, and OnBindViewHolder fills product
 * rows with name, count text, prices, a reliability badge and an image. Row clicks reach
 * OnRowClicked through a click listener and open an item info dialog. The context is held weakly
 * and is used only to resolve badge text colors.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core
{
    public class AdminOrderProductsRecyclerAdapter : RecyclerView.Adapter
    {
        WeakReference<Context> weakContext;
        IClickListener clickListener;

        List<ScannedItem> scannedItems = new List<ScannedItem>();

        public AdminOrderProductsRecyclerAdapter(Context context)
        {
            weakContext = new WeakReference<Context>(context);
            clickListener = new RecyclerClickListener(OnRowClicked, null);
        }

        /// <summary>
        /// Replaces the current list by reference, without copying. The list must not be null,
        /// since ItemCount reads its Count, and callers trigger the redraw themselves.
        /// </summary>
        public void SetupData(List<ScannedItem> scannedItems)
        {
            this.scannedItems = scannedItems;
        }

        public override int ItemCount
        {
            get
            {
                // One extra row is for the footer: three items give four rows, and position 3 is
                // the footer.
                return scannedItems.Count+1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Footer rows carry no data to bind.
            if (holder is FooterViewTemplate)
                return;

            var row = holder as AdminOrderProductsViewHolder;
            var item = scannedItems[position];

            var fontViews = new List<View>
            {
                row.itemNameTextView,
                row.extraInfoTextView,
                row.starterTextView,
                row.perUnitTextView,
            };

            var specialFontViews = new List<View>
            {
                row.unitPriceTextView,
                row.itemReliabilityTextView,
            };

            FontsManager.Instance.overrideFonts(fontViews, false);
            FontsManager.Instance.overrideFonts(specialFontViews, true);

            // The unit price and its labels show for weighted items or counts above one. Invisible
            // rather than Gone keeps their space, so every row has the same layout. Because
            // holders are recycled, both branches must set visibility.
            if (item.quantity > 1 || item.type == ScannedItemType.WEIGHTED)
            {
                row.starterTextView.Visibility = row.unitPriceTextView.Visibility = row.perUnitTextView.Visibility = ViewStates.Visible;

                // Weighted items are priced per kilogram; others use the localized unit word.
                var unitType = item.type == ScannedItemType.WEIGHTED ? UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Kg) : "unit";
                var perUnitString = String.Format(LanguageUtils.LocalizedString("adminProductsPerUnit"), 
                                                  LanguageUtils.LocalizedString(unitType));
                row.perUnitTextView.Text = perUnitString;
            }
            else
            {
                row.starterTextView.Visibility = row.unitPriceTextView.Visibility = row.perUnitTextView.Visibility = ViewStates.Invisible;
            }
                                         
            row.itemNameTextView.Text = new ItemNameConverter().Convert(item.item);
            row.extraInfoTextView.SetText(GenerateAttributedCountText(item), TextView.BufferType.Spannable);

            row.unitPriceTextView.Money = item.unitPrice;
            row.itemPriceTextView.Money = item.price;

            var itemReliability = new ReliabilityConverter().ConvertReliability(item);
            checkReliabilityStatus(row.itemReliabilityTextView, itemReliability, item.type == ScannedItemType.WEIGHTED);

            new ImageViewItemAssociator().associate(row.itemImageView, item.item);

            // An optional extension is resolved on each bind and may add more info to the row.
            // When none is registered, nothing happens.
            var itemInfoDelegate = SmartResolver.GetInstance<IItemRowInfoExtenderAdminProductsTabViewDelegate>();
            itemInfoDelegate?.Initilize(row, item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view;
            RecyclerView.ViewHolder viewHolder;
            switch ((RowTypes)viewType)
            {
                case RowTypes.COLLAPSED_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_order_tab_products_row, parent, false);
                    viewHolder = new AdminOrderProductsViewHolder(view, clickListener);
                    break;
                case RowTypes.FOOTER_VIEW:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.recycler_view_invisible_footer, parent, false);
                    viewHolder = new FooterViewTemplate(view);
                    break;
                // Any other view type yields no holder.
                default:
                    return null;
            }
            return viewHolder;
        }

        public override int GetItemViewType(int position)
        {
            // Every position from the item count on is the footer, which matches the single extra
            // row from ItemCount.
            if (position >= scannedItems.Count)
                return (int)RowTypes.FOOTER_VIEW;

            return (int)RowTypes.COLLAPSED_ITEM;
        }

        void OnRowClicked(View v, int position)
        {
            // Clicks on the footer position do nothing.
            if (position >= scannedItems.Count)
                return;

            var scannedItem = scannedItems[position];

            SmartPopup.Instance.ShowItemInfoDialog(scannedItem);
        }

        /// <summary>
        /// Builds the count line and bolds the count inside it. Weighted items show their
        /// displayable weight in a gram format; others use the plural format above one and the
        /// singular one otherwise. The span starts where the count text first appears in the
        /// formatted string: for count "2" in a text "x 2", it covers index 2 to 3.
        /// </summary>
        SpannableStringBuilder GenerateAttributedCountText(ScannedItem scannedItem)
        {
            double rawCount = scannedItem.quantity;
            // A whole double prints without decimals, so a quantity of 3 gives "3".
            var counts = rawCount.ToString();

            string formattableString;
            if (scannedItem.type == ScannedItemType.WEIGHTED)
            {
                counts = UnitOfMeasureUtils.GetScannedItemDisplayableWeight(scannedItem);
                formattableString = UnitOfMeasureUtils.GetFormattableWeightWithUomString(UnitOfMeasure.Gr);
            }
            else if (rawCount > 1)
            {
                formattableString = LanguageUtils.LocalizedString("multiUnits");
            }
            else
            {
                formattableString = LanguageUtils.LocalizedString("singleUnit");
            }

            var extraText = String.Format(formattableString, counts);

            var spannable = new SpannableStringBuilder(extraText);

            var indexOfAttr = extraText.IndexOf(counts);
            spannable.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), indexOfAttr, indexOfAttr + counts.Length, SpanTypes.ExclusiveExclusive);

            return spannable;
        }

        void checkReliabilityStatus(TextView reliabilityTextView, Reliability reliability, bool isWeighted)
        {
            // These defaults describe a hidden badge with no background and color 0. They are
            // applied as well, which resets a recycled row that showed the badge before;
            // SetBackgroundResource(0) removes the background.
            ViewStates visibility = ViewStates.Gone;
            int resource = 0;
            int colorResource = 0;
            string localizableKey = "reliable";

            // The badge appears only for non-weighted items whose reliability is not PERFECT.
            if (!isWeighted && reliability != Reliability.PERFECT)
            {
                visibility = ViewStates.Visible;
                resource = Resource.Drawable.itemNotReliableBackground;
                colorResource = Resource.Color.OrderStatusNotReliableTextColor;
                localizableKey = "notReliable";
            }

            reliabilityTextView.Visibility = visibility;
            reliabilityTextView.SetBackgroundResource(resource);
            reliabilityTextView.SetTextColor(getColor(colorResource));
            reliabilityTextView.Text = LanguageUtils.LocalizedString(localizableKey);
        }

        /// <summary>
        /// Returns black when the context has been collected or no color resource is given, as for
        /// the hidden badge.
        /// </summary>
        Android.Graphics.Color getColor(int colorResource)
        {
            Context context;
            weakContext.TryGetTarget(out context);

            if (context == null || colorResource == 0)
                return Android.Graphics.Color.Black;

            var color = Android.Support.V4.Content.ContextCompat.GetColor(context, colorResource);
            return new Android.Graphics.Color(color);
        }
    }
}
