/*
 * Shows a dialog with a QR code built from barcodeData and the exception's message as its text.
 * The bitmap is generated before RunOnUiThread, and the dialog is created, wired and shown on the
 * UI thread. The close button only dismisses the dialog, and nothing is reported back to the
 * caller.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Shared;
using Android.Graphics.Drawables;
using com.mivalin.android.core.sdk.API;
using MvvmCross;
using Android.Graphics;


namespace com.mivalin.android.core.sdk
{
    public class OrderRecoveryView
    {
        

        public void Show(string barcodeData, SmartException e)
        {

            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            var contentView = act.LayoutInflater.Inflate(Resource.Layout.custom_alertdialog_barcode, null);

            var barcodeMessageTextView = contentView.FindViewById<TextView>(Resource.Id.popupBarcodeTV);
            
            var closeButton = contentView.FindViewById<TextView>(Resource.Id.popupBarcodeCloseBT);

            var barcodeIV = contentView.FindViewById<ImageView>(Resource.Id.popupBarcodeIV);

            // The barcode type is always QR, whatever the data is.
            var barcode = new com.mivalin.devices.api.SmartBarcode(barcodeData, com.mivalin.devices.api.BarcodeType.QR);
			var barcodeBitmap = new BarcodeGenerator().Generate(barcode);

            barcodeMessageTextView.Text = e.message;

            act.RunOnUiThread(delegate {
                var alertDialog =  VersionCheck.GetBuilder(act);
                alertDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                closeButton.Click += delegate
                {
                    alertDialog.Dismiss();
                };

                barcodeIV.SetImageBitmap(barcodeBitmap);
                contentView.LayoutDirection = Android.Views.LayoutDirection.Ltr;

                alertDialog.SetView(contentView);
                // Skips showing when the activity is already closing.
                if (!act.IsFinishing)
                {
                    alertDialog.Show();
                }

            });
        }
    }
}
