/*
 * Per-position list item callbacks: click, long click, checked change with the new state, and
 * onSafeClick. Each callback receives the view and its position.
 */
using Android.Views;
using System;

namespace com.mivalin.android.core.sdk
{
    public interface IClickListener
    {
        void OnClick(View view, int position);
        void OnLongClick(View view, int position);
        void OnCheckedChange(View view, int position, Boolean isChecked);
        void onSafeClick(View view, int position);
    }
}
