/*
 * Holds one override-reason row. It looks up the text, selection circle, background and clickable
 * layout once at construction. Taps on that layout go to a shared click listener along with the
 * row's adapter position, and the adapter reads isSelected to choose the row colors.
 */
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Support.Constraints;
using com.mivalin.android.core.sdk;
using Android.Widget;

namespace com.mivalin.android.core
{
    public class ValidationOverrideReasonViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        /// <summary>
        /// May be null, in which case a tap only marks this holder as selected.
        /// </summary>
        protected IClickListener clickListener;
        public TextView reasonTextView;
        public View selectionCircle;
        ConstraintLayout mainView;
        public ConstraintLayout background;
        public bool isSelected;

        public ValidationOverrideReasonViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            this.clickListener = clickListener;
            reasonTextView = itemView.FindViewById<TextView>(Resource.Id.OverrideReasonTextView);
            selectionCircle = itemView.FindViewById<View>(Resource.Id.selectionCircle);
            mainView = itemView.FindViewById<ConstraintLayout>(Resource.Id.overrideReasonItemLayout);
            background = itemView.FindViewById<ConstraintLayout>(Resource.Id.pushReasonRowBackground);
            isSelected = false;
            FontsManager.Instance.overrideFont(reasonTextView);
            mainView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // Only this holder's flag changes here. The adapter overwrites it from the reason
            // model on the next bind, so the model holds the lasting selection.
            isSelected = true;
            // AdapterPosition is -1 while the holder has no position, for example after its item
            // has been removed.
            clickListener?.OnClick(v, AdapterPosition);
        }
    }
}
