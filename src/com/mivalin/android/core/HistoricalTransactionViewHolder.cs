/*
 * Caches the date, amount, view-button and id views of one historical transaction row and applies
 * the shared font override to the text views. Clicks are passed on to an optional listener
 * together with the row's adapter position.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using System.Collections.Generic;
using Shared;

namespace com.mivalin.android.core
{
    class HistoricalTransactionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;
        internal TextView historicalTransactionDate;
        internal SmartCurrencyTextView historicalTransactionAmount;
        internal TextView viewHistoricalTransactionBtn;
        internal TextView historicalTransactionId;
        public HistoricalTransactionViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            historicalTransactionDate = itemView.FindViewById<TextView>(Resource.Id.historicalTransactionDate);
            historicalTransactionAmount = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.historicalTransactionAmount);
            viewHistoricalTransactionBtn = itemView.FindViewById<TextView>(Resource.Id.viewHistoricalTransactionBtn);
            historicalTransactionId = itemView.FindViewById<TextView>(Resource.Id.historicalTransactionId);
            // The amount view is left out of this list, so only the date, button and id get their
            // fonts changed by FontsManager.
            List<View> overridenControls = new List<View> { historicalTransactionDate, viewHistoricalTransactionBtn, historicalTransactionId };
            com.mivalin.android.core.sdk.FontsManager.Instance.overrideFonts(overridenControls, false);
        }
        /// <summary>
        /// The position comes from AdapterPosition at click time, so it stays correct after the
        /// rows shift. A null listener turns clicks into a no-op.
        /// </summary>
        public void OnClick(View v)
        {
            if (clickListener != null)
            {
                clickListener.OnClick(v, AdapterPosition);
            }
        }
    }
}
