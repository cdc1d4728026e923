/*
 * Holds the title and icon views of one payment option row. The whole row layout is made
 * clickable, and taps are passed to the adapter's listener with the adapter position.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    class PaymentOptionsViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;
        internal TextView paymentOptionTitle;
        internal ImageView paymentImageView;

        public PaymentOptionsViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;
            paymentOptionTitle = itemView.FindViewById<TextView>(Resource.Id.paymentOptionTitle);
            paymentImageView = itemView.FindViewById<ImageView>(Resource.Id.paymentImageView);
            RelativeLayout layout = itemView.FindViewById<RelativeLayout>(Resource.Id.mainPaymentOptionRelativeLayout);
            // The holder listens on the row's container layout, so a tap anywhere in the row
            // counts, not only on the title or icon.
            layout.SetOnClickListener(this);
        }
        /// <summary>
        /// The adapter uses the AdapterPosition passed on here to look up the option in
        /// ItemsSource.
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
