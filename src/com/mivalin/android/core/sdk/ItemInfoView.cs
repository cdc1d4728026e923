/*
 * Shows a dialog with the details of a scanned item over the current top activity. The dialog
 * includes its image and display name, average weight and standard deviation in grams, the vsc
 * value and the barcode that was scanned. The views are filled in on the calling thread. The
 * dialog is then built and shown on the UI thread, and its close button only dismisses it.
 */
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core.sdk
{
    public class ItemInfoView
    {
        public void Show(ScannedItem scannedItem)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            int res = Resource.Layout.custom_alertdialog_item_info;
            View contentView = act.LayoutInflater.Inflate(res, null);
        

            // Every detail except the scanned barcode comes from this nested item.
            Shared.Item item = scannedItem.item;
            var itemImage = contentView.FindViewById<ImageView>(Resource.Id.itemImageView);
            var itemDescription = contentView.FindViewById<TextView>(Resource.Id.itemDescriptionTextView);
            var avgWeightTextTv = contentView.FindViewById<TextView>(Resource.Id.avgWeightTitle);
            var avgWeightText = contentView.FindViewById<TextView>(Resource.Id.avgWeightTextView);
            var stdTitle = contentView.FindViewById<TextView>(Resource.Id.stdTitle);
            var stdText = contentView.FindViewById<TextView>(Resource.Id.stdTextView);
            var samplesText = contentView.FindViewById<TextView>(Resource.Id.samplesNumberTextView);
            var reliabilityText = contentView.FindViewById<TextView>(Resource.Id.reliabilityScoreTextView);
            var scannedBarcode = contentView.FindViewById<TextView>(Resource.Id.scannedBarcodeTextView);

            Button closeButton = contentView.FindViewById<Button>(Resource.Id.closeButton);

            ImageViewItemAssociator associator = new ImageViewItemAssociator();
            // The associator loads the item's image into the view.
            associator.associate(itemImage, item);

            // ItemNameConverter produces the displayed name.
            itemDescription.Text = new ItemNameConverter().Convert(item);

            // Wraps the localized gram unit in parentheses. If that unit localizes to "g", both
            // titles end in " (g)".
            var weighUnit = "(" + LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Gr)) + ")";
            avgWeightTextTv.Text = LanguageUtils.LocalizedString("itemInfoAvgWeight") + " " + weighUnit;
            // Average weight and standard deviation are both formatted as grams to match the title
            // unit.
            avgWeightText.Text = UnitOfMeasureUtils.GetDisplayableWeight(item.avgWeight, UnitOfMeasure.Gr);

            stdTitle.Text = LanguageUtils.LocalizedString("itemInfoSTD") + " " + weighUnit;
            stdText.Text = UnitOfMeasureUtils.GetDisplayableWeight(item.stdDev, UnitOfMeasure.Gr);

            // A null vsc shows as an empty field.
            samplesText.Text = item.vsc ?? "";
            
            scannedBarcode.Text = scannedItem.scannedBarcode;

            // Only building and showing the dialog runs on the UI thread.
            act.RunOnUiThread(() =>
            {
                var dialog = VersionCheck.GetBuilder(act);
                closeButton.SetOnClickListener(new OnClickListener(dialog.Dismiss));
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
                dialog.SetView(contentView);
                // Nothing is shown on a finishing activity, and this dialog has no dismiss
                // callback to skip.
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
            });
        }
    }
}
