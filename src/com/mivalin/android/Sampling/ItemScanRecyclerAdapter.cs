/*
 * Renders a list of item weight signatures as scan cells in a RecyclerView. Each cell shows the
 * item name, the valid sample count, the average weight in pounds and an image, and a resolved
 * delegate can add extra row info. Replacing the list through its property redraws the whole view.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Shared;
using Shared.MivaLin.Views.Converters;
using Android.Views;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.Sampling
{
    public class ItemScanRecyclerAdapter : RecyclerView.Adapter
    {
        private List<ItemWeightSignatureHeader> _weightSignatures;
        private ItemNameConverter itemNameConverter = new ItemNameConverter();
        private ImageViewItemAssociator imageViewItemAssociator = new ImageViewItemAssociator();

        public List<ItemWeightSignatureHeader> weightSignatures
        {
            get { return this._weightSignatures; }
            set
            {
                this._weightSignatures = value;
                // Only reassigning the list triggers this full rebind, so changes made to the same
                // list in place are not shown until the property is set again.
                NotifyDataSetChanged();
            }
        }

        public IClickListener clickListener
        {
            get; set;
        }

        public ItemScanRecyclerAdapter()
            : base() { }

        public override int ItemCount
        {
            // A null list counts as empty, so the adapter can be attached before any data has been
            // bound.
            get { return weightSignatures != null ? weightSignatures.Count : 0; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders of any other type are left unbound.
            if (holder is ItemScanCellViewHolder)
            {
                var castedHolder = (holder as ItemScanCellViewHolder);
                var weightSignatureHolder = weightSignatures[position];

                castedHolder.itemDecriptionTextView.Text = itemNameConverter.Convert(weightSignatureHolder);
                castedHolder.samplesTextView.Prefix = LanguageUtils.LocalizedString("samplingItemScanSamplesTitle"); 
                castedHolder.samplesTextView.ValueText = (weightSignatureHolder.validSamplesCount.ToString() ?? ""); 

                castedHolder.weightTextView.Prefix = LanguageUtils.LocalizedString("samplingItemScanAvgWeightTitle");
                // The unit is fixed to pounds for both the suffix label and the formatted value
                // below.
                castedHolder.weightTextView.Postfix = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Lb));

                castedHolder.weightTextView.ValueText = UnitOfMeasureUtils.GetDisplayableWeight(weightSignatureHolder.avgWeight, UnitOfMeasure.Lb);
			    imageViewItemAssociator.associate(castedHolder.itemImageView, weightSignatureHolder);

                // Item Row Info Extender.
                var delegateInstance = SmartResolver.GetInstance<IItemRowInfoExtenderGeneralViewDelegate>();
                // The extender is resolved again on every bind and may be absent. In that case the
                // cell keeps only the fields set above.
                delegateInstance?.Initilize(castedHolder, weightSignatureHolder);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false for attachToRoot leaves attaching the row view to the RecyclerView.
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.sampling_scan_cell, parent, false);
            // The listener is read when the holder is created, so holders made before
            // clickListener is set keep the earlier value.
            return new ItemScanCellViewHolder(itemView, clickListener);
        }
    }
}
