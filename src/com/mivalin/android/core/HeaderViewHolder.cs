/*
 * Abstract RecyclerView view holder for header rows that adds no behavior of its own. The IntPtr
 * constructor lets the runtime wrap an existing Java object.
 */
using System;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public abstract class HeaderViewHolder : RecyclerView.ViewHolder
    {
        public HeaderViewHolder(View itemView) : base(itemView)
        {
        }

        protected HeaderViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
