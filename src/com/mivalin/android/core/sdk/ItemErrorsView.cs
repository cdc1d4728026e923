/*
 * Shows a list of item errors in a dialog over the current top activity, using
 * ItemErrorListAdapter for the rows. The layout is inflated and the adapter is attached on the
 * calling thread. The dialog is then built, wired to its OK button and shown on the UI thread.
 * Dismissing the dialog drops the adapter reference and calls onDismiss.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class ItemErrorsView
    {
        /// <summary>
        /// Held in a field so the dismiss listener can clear it. A second Show replaces it.
        /// </summary>
        ItemErrorListAdapter itemErrorListAdapter;

        public void Show(List<ItemErrorDto> itemErrors, Action onDismiss)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            int res = Resource.Layout.errorItemList;
            View contentView = act.LayoutInflater.Inflate(res, null);

            TextView titleTextView = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
            Button okButton = contentView.FindViewById<Button>(Resource.Id.okButton);
            ListView listView = contentView.FindViewById<ListView>(Resource.Id.errorOfflineListView);

            itemErrorListAdapter = new ItemErrorListAdapter(itemErrors, act);
            listView.Adapter = itemErrorListAdapter;

            var dismissListener = new DialogOnDismissListener(() => 
            {
                itemErrorListAdapter = null; //prevent AggregateException: One or more errors occurred. (Adapter subclass already has Handle 0x0 set.)
                onDismiss?.Invoke();  
            });

            // The dialog is built and shown on the UI thread, whichever thread called Show.
            act.RunOnUiThread(() =>
            {
                var dialog = VersionCheck.GetBuilder(act);
                dialog.SetOnDismissListener(dismissListener);
                dialog.SetCanceledOnTouchOutside(false);
                // OK only dismisses; all follow-up goes through the dismiss listener.
                okButton.SetOnClickListener(new OnClickListener(dialog.Dismiss));
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                // Locale direction mirrors the content for right-to-left languages.
                contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
                dialog.SetView(contentView);
                itemErrorListAdapter.NotifyDataSetChanged();
                // If the activity is finishing, the dialog is never shown and onDismiss is not
                // called.
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
            });
        }
    }
}
