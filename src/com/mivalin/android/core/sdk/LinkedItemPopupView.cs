/*
 * Shows a modal list of linked items on the top activity, taking its title, subtitle and rows from
 * the resolved ILinkedItemModelInspector. Views are inflated and fonts applied on the calling
 * thread, and the dialog, adapter and click handlers are created inside RunOnUiThread. Choosing a
 * row dismisses the dialog and calls onRowSelected with the row position; Cancel dismisses it and
 * calls onCancel. Any dismissal also triggers the dismiss listener, which clears the adapter field
 * and calls onDismiss.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared;
using Color = Android.Graphics.Color;
using LayoutDirection = Android.Views.LayoutDirection;

namespace com.mivalin.android.core.sdk
{
    public class LinkedItemPopupView
    {
        /// <summary>
        /// Holds the adapter only while the dialog is open; a row choice or a dismissal sets it
        /// back to null.
        /// </summary>
        LinkedItemPopupRecyclerAdapter adapter;

        public void Show(
            Action<int> onRowSelected, Action onCancel = null, Action onDismiss = null)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            // With no usable activity the method returns before any view work, and none of the
            // callbacks is invoked.
            if (act == null || act.IsFinishing)
            {
                return;
            }

            var linkedItemModelInspector = SmartResolver.GetInstance<ILinkedItemModelInspector>();
            View contentView = act.LayoutInflater.Inflate(Resource.Layout.popup_linked_item, null);
            TextView titleTv = contentView.FindViewById<TextView>(Resource.Id.titleTv);
            titleTv.Text = linkedItemModelInspector.Title;
            TextView subtitleTv = contentView.FindViewById<TextView>(Resource.Id.subtitleTv);
            subtitleTv.Text = linkedItemModelInspector.Subtitle;
            Button cancelButton = contentView.FindViewById<Button>(Resource.Id.cancelButton);
            List<View> viewsToEdit = new List<View>{subtitleTv, cancelButton};
            FontsManager.Instance.overrideFonts(viewsToEdit, false);
            FontsManager.Instance.overrideFont(titleTv, true);
            var dismissListener = new DialogOnDismissListener(() =>
            {
                adapter = null;
                onDismiss?.Invoke();
            });
            act.RunOnUiThread(() =>
            {
                AlertDialog dialog = VersionCheck.GetBuilder(act);
                dialog.SetOnDismissListener(dismissListener);
                dialog.SetCanceledOnTouchOutside(false);

                RecyclerView recyclerView = contentView.FindViewById<RecyclerView>(Resource.Id.recycler);
                // The position passed to onRowSelected is the recycler row index, which matches
                // the index into linkedItemModelInspector.Items.
                var listener = new RecyclerClickListener((view, position) =>
                {
                    this.adapter = null;
                    dialog.Dismiss();
                    onRowSelected?.Invoke(position);
                }, null);
                // The adapter hands this listener to each row holder, which is how row taps reach
                // the handler above.
                adapter = new LinkedItemPopupRecyclerAdapter(linkedItemModelInspector.Items, listener);
                recyclerView.SetAdapter(adapter);
                recyclerView.SetLayoutManager(new LinearLayoutManager(act));

                cancelButton.SetOnClickListener(new OnClickListener(() =>
                {
                    dialog.Dismiss();
                    onCancel?.Invoke();
                }));

                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                contentView.LayoutDirection = LayoutDirection.Locale;
                dialog.SetView(contentView);
                // If the activity starts finishing before this runs, the dialog is not shown and
                // no callbacks fire.
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
            });
        }
    }
}
