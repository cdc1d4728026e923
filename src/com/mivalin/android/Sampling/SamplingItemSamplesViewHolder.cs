/*
 * Renders the sample list of the samples screen. The adapter inflates one cell per holder and, on
 * bind, shows each sample's weight in kilograms and a deletion checkbox that is visible and
 * clickable only in edit mode. It adds an outlier icon and color when outliers are flagged.
 * Setting samples, isEditMode or hasOutlier redraws every row. Checkbox taps pass the bound sample
 * itself, not its position, to checkboxSelected.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.Sampling
{
    /// <summary>
    /// Returns the source text unchanged, so text shown through this transformation is displayed as
    /// typed instead of masked.
    /// </summary>
    internal class NumTransformMethod : PasswordTransformationMethod
    {
        public override Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, View view)
        {
            return source;
        }
    }

    public class SamplingItemSamplesViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private IClickListener clickListener;

        public CheckBox checkBox { get; private set; }
        public TextView sampleTextView { get; private set; }
        public ImageView outlierImageView { get; private set; }

        public SamplingItemSamplesViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            this.checkBox = itemView.FindViewById<CheckBox>(Resource.Id.checkBox);
            this.sampleTextView = itemView.FindViewById<TextView>(Resource.Id.sampleTextView);
            this.outlierImageView = itemView.FindViewById<ImageView>(Resource.Id.outlierImageView);
            this.clickListener = clickListener;
            itemView.SetOnClickListener(this);

            FontsManager.Instance.overrideFont(this.sampleTextView, true);

            // The outlier icon is tinted once per holder; SrcAtop recolors the icon's drawn pixels
            // and keeps its shape.
            var outlierImageViewColor = Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.samplingOutlierColor);
            var samplingOutlierColor = new Color(outlierImageViewColor);
            this.outlierImageView.SetColorFilter(samplingOutlierColor, PorterDuff.Mode.SrcAtop);
        }

        public void OnClick(View v)
        {
            this.clickListener?.onSafeClick(v, this.AdapterPosition);
        }
    }

    public class SamplingItemSamplesRecyclerAdapter : RecyclerView.Adapter
    {
        public Action<Shared.Sample> checkboxSelected;

        private List<Shared.Sample> _samples;
        public List<Shared.Sample> samples
        {
            get => this._samples;
            set
            {
                this._samples = value;
                this.NotifyDataSetChanged();
            }
        }

        private bool _isEditMode = false;
        public bool isEditMode
        {
            get => this._isEditMode;
            set
            {
                this._isEditMode = value;
                this.NotifyDataSetChanged();
            }
        }

        private bool _hasOutlier = false;
        public bool hasOutlier
        {
            get => this._hasOutlier;
            set
            {
                this._hasOutlier = value;
                this.NotifyDataSetChanged();
            }
        }

        public IClickListener clickListener { get; set; }

        public override int ItemCount
        {
            // A null list counts as zero rows.
            get => this.samples?.Count ?? 0;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as SamplingItemSamplesViewHolder;
            var sample = this.samples[position];

            // Invisible rather than Gone keeps the checkbox's space, so the weight text stays in
            // the same place in and out of edit mode.
            viewHolder.checkBox.Visibility = this.isEditMode ? ViewStates.Visible : ViewStates.Invisible;
            viewHolder.checkBox.Clickable = this.isEditMode;
            // A new listener is set on each bind and captures this bind's sample, so a recycled
            // holder reports the sample it is showing now.
            viewHolder.checkBox.SetOnClickListener(new OnClickListener(() =>
            {
                this.checkboxSelected?.Invoke(sample);
            }));

            // Checked is restored from the sample on each bind because holders are reused across
            // positions.
            viewHolder.checkBox.Checked = sample.selectedForDeletion;
            
            // The icon and outlier color need both the adapter flag and the sample's own flag; the
            // else branch resets both, so a recycled row does not keep outlier styling.
            if (this.hasOutlier && sample.outlier)
            {
                viewHolder.outlierImageView.Visibility = ViewStates.Visible;
                var color = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.samplingOutlierColor));
                viewHolder.sampleTextView.SetTextColor(color);
            } 
            else 
            {
                viewHolder.outlierImageView.Visibility = ViewStates.Gone;
                var color = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.samplingItemCellTextColor));
                viewHolder.sampleTextView.SetTextColor(color);
            }

            // Fills the kilogram format string from the unit utilities with the sample's weight
            // converted for display.
            viewHolder.sampleTextView.Text = string.Format(Shared.UnitOfMeasureUtils.GetFormattableWeightWithUomString(Shared.UnitOfMeasure.Kg),
                                                           Shared.UnitOfMeasureUtils.GetDisplayableWeight(sample.weight, Shared.UnitOfMeasure.Kg));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the cell itself; parent is
            // passed only for layout parameters.
            var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sampling_item_samples_cell, parent, false);

            return new SamplingItemSamplesViewHolder(v, this.clickListener);
        }
    }
}
