/*
 * Shows guessed items in a scrollable popup over the current top activity. The popup has a
 * vertical RecyclerView fed by RecommendedItemsPopupRecyclerAdapter and a close button. The views
 * and adapter are set up on the calling thread, and the dialog is built and shown on the UI
 * thread.
 */
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class RecommendedItemsView
    {
        public void Show(List<GuessedItem> guessedItems)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            int res = Resource.Layout.recommended_items_popup;
            View contentView = act.LayoutInflater.Inflate(res, null);

            TextView titleTextView = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
            RecyclerView popupRecyclerView = contentView.FindViewById<RecyclerView>(Resource.Id.recommendedItemsRecyclerView);
            var closeButton = contentView.FindViewById<Button>(Resource.Id.closeButton);
            // Keeps the button text in the case the layout gives it instead of all capitals.
            closeButton.SetAllCaps(false);

            var fonts = new List<View>
            {
                titleTextView,
                closeButton
            }; 
            // Title and close button get the font that overrideFonts applies when its flag is
            // true.
            FontsManager.Instance.overrideFonts(fonts, true);

            // A LinearLayoutManager built from a context alone lays items out vertically.
            LinearLayoutManager layoutManager = new LinearLayoutManager(act);
            RecommendedItemsPopupRecyclerAdapter itemAdapter = new RecommendedItemsPopupRecyclerAdapter(guessedItems);

            popupRecyclerView.SetLayoutManager(layoutManager);
            popupRecyclerView.SetAdapter(itemAdapter);

            act.RunOnUiThread(() =>
            {
                var dialog = VersionCheck.GetBuilder(act);
                closeButton.SetOnClickListener(new OnClickListener(dialog.Dismiss));
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
                dialog.SetView(contentView);
                // Nothing is shown on a finishing activity.
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
            });
        }
    }
}
