/*
 * Holds the views of one item row (image, description, sample count, weight and barcode) so that
 * RecyclerView rows and a whole activity screen share one lookup and styling path.
 * ItemWeightSignatureView finds the child views by id, mirrors the arrow image for right-to-left
 * languages and applies fonts. ItemScanCellViewHolder builds one over its row view and passes its
 * properties and its IItemInfoExtenderRow answers through to it. RecyclerHeaderTitleRow only holds
 * a section title view.
 */
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.Sampling
{ 
    /// <summary>
    /// Each view is looked up by id under the view given to the constructor, so a property is null
    /// when that hierarchy has no view with the id.
    /// </summary>
    public class ItemWeightSignatureView : IItemInfoExtenderRow
    {
        public View container { get; private set; }
        public ImageView itemImageView { get; private set; }
        public TextView itemDecriptionTextView { get; private set; }
        public SmartDescriptionedTextView samplesTextView { get; private set; }
        public SmartDescriptionedTextView weightTextView { get; private set; }
        public SmartDescriptionedTextView barcodeTextView { get; private set; }
        public ImageView rowImageView { get; private set; }

        public ItemWeightSignatureView(View parentView)
        {
            // The mainLayout view is kept as the search root for the extra info label in
            // getExtraInfoTextView.
            this.container = parentView.FindViewById(Resource.Id.mainLayout);
            this.itemImageView = parentView.FindViewById<ImageView>(Resource.Id.itemImageView);
            this.itemDecriptionTextView = parentView.FindViewById<TextView>(Resource.Id.itemDecriptionTextView);
            this.samplesTextView = parentView.FindViewById<SmartDescriptionedTextView>(Resource.Id.samplesTextView);
            this.weightTextView = parentView.FindViewById<SmartDescriptionedTextView>(Resource.Id.weightTextView);
            this.barcodeTextView = parentView.FindViewById<SmartDescriptionedTextView>(Resource.Id.barcodeTextView);
            this.rowImageView = parentView.FindViewById<ImageView>(Resource.Id.arrowIV);
            // The localized "isLtr" string must parse as "true" or "false", or bool.Parse throws;
            // when it is false, ScaleX of -1 mirrors the arrow horizontally for right-to-left
            // layouts.
            if (!bool.Parse(LanguageUtils.LocalizedString("isLtr")))
            {
                this.rowImageView.ScaleX = -1;
            }

            this.overrideFonts();
        }

        /// <summary>
        /// Runs the View constructor on the window's decor view, so ids are searched across the
        /// whole screen, and then colors samples and weight with the info color and the barcode
        /// with the barcode color.
        /// </summary>
        public ItemWeightSignatureView(Android.App.Activity parentView):this(parentView.Window.DecorView)
        {
            var samplingItemCellInfoColor = new Color(ContextCompat.GetColor(parentView, Resource.Color.samplingItemCellInfoColor));
            this.samplesTextView.SetTextColor(samplingItemCellInfoColor);
            this.weightTextView.SetTextColor(samplingItemCellInfoColor);

            var samplingItemBarcodeColor = new Color(ContextCompat.GetColor(parentView, Resource.Color.samplingItemBarcodeColor));
            this.barcodeTextView.SetTextColor(samplingItemBarcodeColor);
        }

        private void overrideFonts() {

            FontsManager.Instance.overrideFonts(new System.Collections.Generic.List<View>{ this.itemDecriptionTextView,
                                                                                           this.samplesTextView,
                                                                                           this.weightTextView,
                                                                                           this.barcodeTextView }, false);
        }

        #region - IITemInfoExtenderRow -

        /// <summary>
        /// Searches under container on every call instead of keeping a field.
        /// </summary>
        public TextView getExtraInfoTextView()
        {
            return this.container.FindViewById<TextView>(Resource.Id.extraInfoTextView);
        }

        public Color? getExtraInfoTextColor()
        {
            // Reuses the barcode text's current color, so the extra info follows whichever color a
            // constructor gave the barcode; the result is never null.
            return new Color(this.barcodeTextView.CurrentTextColor);
        }

        /// <summary>
        /// Always reports the extra info label as hidden.
        /// </summary>
        public bool isExtraInfoLabelHidden()
        {
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Row holder that delegates its views and extra-info answers to an ItemWeightSignatureView
    /// built over its own row view.
    /// </summary>
    public class ItemScanCellViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, IItemInfoExtenderRow
    {
        private ItemWeightSignatureView itemWeightSignatureView;

        public View container { get => this.itemWeightSignatureView.container; }
        public ImageView itemImageView { get => this.itemWeightSignatureView.itemImageView; }
        public TextView itemDecriptionTextView { get => this.itemWeightSignatureView.itemDecriptionTextView; }
        public SmartDescriptionedTextView samplesTextView { get => this.itemWeightSignatureView.samplesTextView; }
        public SmartDescriptionedTextView weightTextView { get => this.itemWeightSignatureView.weightTextView; }

        private IClickListener clickListener;

        public ItemScanCellViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            this.itemWeightSignatureView = new ItemWeightSignatureView(itemView);
            this.clickListener = clickListener;

            itemView.SetOnClickListener(this);

            // Here samples and weight take the barcode color, while the activity constructor gives
            // them the info color.
            var color = new Color(ContextCompat.GetColor(itemView.Context, Resource.Color.samplingItemBarcodeColor));
            this.samplesTextView.SetTextColor(color);
            this.weightTextView.SetTextColor(color);
        }

        public void OnClick(View v)
        {
            // Reports the holder's adapter position at click time rather than at bind time;
            // nothing happens when no listener was given.
            this.clickListener?.onSafeClick(v, this.AdapterPosition);
        }

        #region - OtherInfoLabel -

        public TextView getExtraInfoTextView()
        {
            return this.itemWeightSignatureView.getExtraInfoTextView();
        }

        public Color? getExtraInfoTextColor()
        {
            return this.itemWeightSignatureView.getExtraInfoTextColor();
        }

        public bool isExtraInfoLabelHidden()
        {
            return this.itemWeightSignatureView.isExtraInfoLabelHidden();
        }
        #endregion
    }

    /// <summary>
    /// Header row that only shows a title.
    /// </summary>
    public class RecyclerHeaderTitleRow : RecyclerView.ViewHolder
    {
        public TextView titleTextView;

        public RecyclerHeaderTitleRow(View itemView) : base(itemView)
        {
            this.titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
        }
    }
}
