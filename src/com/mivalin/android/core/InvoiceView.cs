/*
 * Shows an invoice image bound from the view model and lets the user share it as a PDF. A toggle
 * switch chooses the invoice variant: the switch is checked when UsingRegularInvoice is false, and
 * a user toggle after resume reloads the image. Sharing first asks the view model for the file
 * bytes, then writes them to invoice.pdf in the external cache and opens a share chooser. Going
 * back navigates through the view model, clears the internal cache and finishes the activity.
 */
using System;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.Views.Image;
using Shared;
using Android.Content;
using Android.Support.V4.Content;
using Android.Net;
using Java.IO;

namespace com.mivalin.android.core
{
    [Activity(Label = "Invoice", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InvoiceView : BaseView<InvoiceViewModel>, RadioGroup.IOnCheckedChangeListener
    {
        SmartTextToggleButton switchInvoice;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_invoice);

            setNavBar();
            overrideFonts(false,  null);

            RelativeLayout shareLayout = FindViewById<RelativeLayout>(Resource.Id.shareLayout);
            // The share step runs in the callback, once the view model has filled InvoiceFile.
            safeClickImposer.Impose(shareLayout, () =>
            {
                ViewModel.GetInvoiceFile(isInvoiceSwitchExistsAndChecked(), () =>
                {
                    share(ViewModel.historicalOrdersModelInspector.InvoiceFile);
                });
            });

            switchInvoice = FindViewById<SmartTextToggleButton>(Resource.Id.switchInvoice);

            this.CreateBinding(FindViewById<ScaleImageView>(Resource.Id.invoicepdfview))
                .For(iv=> iv.RawImage)
                .To<InvoiceViewModel>(vm => vm.historicalOrdersModelInspector.InvoiceImage)
                .Apply();

            this.CreateBinding(switchInvoice)
                .For(iv => iv.Enabled)
                .To<InvoiceViewModel>(vm => vm.historicalOrdersModelInspector.SwitchInvoiceEnabled)
                .Apply();

            // Binds the view model flag into this activity's own UsingRegularInvoice property,
            // whose setter moves the switch.
            this.CreateBinding(this)
                .For(v => v.UsingRegularInvoice)
                .To((InvoiceViewModel vm) => vm.historicalOrdersModelInspector.UsingRegularInvoice)
                .Apply();

            switchInvoice.SetOnCheckedChangeListener(this);

        }

        protected override void OnStart()
        {

            base.OnStart();

            if (ViewModel.historicalOrdersModelInspector.InvoiceImage == null)
            {
                // The image loads only once; after that a restart reuses InvoiceImage. Here the
                // switch is read the same way as the share path.
                ViewModel.GetInvoiceImage(switchInvoice != null && switchInvoice.Checked, null);
            }
         
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This runs before resumed is set, so OnCheckedChanged ignores the change and no image
            // is reloaded.
            switchInvoice.Checked = !ViewModel.historicalOrdersModelInspector.UsingRegularInvoice;
            resumed = true;
        }

        protected override void OnPause()
        {
            resumed = false;
            base.OnPause();
            System.GC.Collect();
        }

        public override void OnBackPressed()
        {
            // The flag stops a second back press from navigating and finishing again.
            if (backPressed)
                return;

            backPressed = true;
            
            ViewModel.GoBack();
            
            // clear the cache before going back
            clearCache();
            Finish();
        }



        bool isInvoiceSwitchExistsAndChecked()
        {
            // A hidden switch counts as unchecked even if its Checked state is true.
            return switchInvoice.Visibility == ViewStates.Visible && switchInvoice.Checked;
        }
        bool isInEditMode = false;

        public bool UsingRegularInvoice
        {
            get
            {
                return ViewModel.historicalOrdersModelInspector.UsingRegularInvoice;

            }

            set
            {
                // isInEditMode makes OnCheckedChanged ignore this change; the switch is flipped
                // only when it equals value, so it always ends as the negation of value.
                isInEditMode = true;
                if (switchInvoice.Checked == value)
                {
                    switchInvoice.Checked = !value;
                }
                isInEditMode = false;
            }
        }

        bool resumed;
        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            // Only user toggles made while resumed reload the image, with the switch's new state.
            if (resumed && !isInEditMode) //to prevent crashes
                ViewModel.GetInvoiceImage(switchInvoice.Checked, null);
        }


        /// <summary>
        /// Deletes only the top-level entries of the internal cache directory, not ExternalCacheDir
        /// where invoice.pdf is written. A non-empty subdirectory fails to delete and makes the
        /// result false, and any exception also returns false.
        /// </summary>
        bool clearCache()
        {
            try
            {
                bool success = true;
                var cacheDir = BaseContext.CacheDir;
                Java.IO.File[] files = cacheDir.ListFiles();
                foreach (var file in files)
                {
                    if (!file.Delete())
                    {
                        success = false;
                    }
                }

                return success;
            }
            catch
            {
                return false;
            }

        }

        void share(byte[] data)
        {
            StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());

            Java.IO.File externalFilesDir = this.ExternalCacheDir;

            Java.IO.File myFile = new Java.IO.File(externalFilesDir, "invoice.pdf");
            string path = myFile.AbsolutePath;
            // Each share overwrites the same invoice.pdf.
            System.IO.File.WriteAllBytes(path, data);

            var shareIntent = new Intent(Intent.ActionSend);
            shareIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
            shareIntent.SetType("application/pdf");

            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.N))
            {
                try
                {
                    // The authority must match a FileProvider declared for this package; if
                    // building the content URI throws, the plain file URI is used instead.
                    shareIntent.PutExtra(Intent.ExtraStream, FileProvider.GetUriForFile(this, PackageName + ".fileprovider",
                      myFile));
                }
                catch (Exception )
                {
                    shareIntent.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(myFile));
                }

            }
            else
            {
                shareIntent.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(myFile));
            }

           


            shareIntent.PutExtra(Intent.ExtraSubject, ViewModel.getShareSubject());  //do not change the order. put the extra (ST) before change the text for this intent.  
            shareIntent.PutExtra(Intent.ExtraText, ViewModel.getShareContent());

            // The request code is not otherwise handled; OnActivityResult only calls the base
            // method.
            StartActivityForResult(Intent.CreateChooser(shareIntent, ViewModel.getShareTitle()), 5000);
        }
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        void shareInvoiceFile()
        {
            ViewModel.GetInvoiceFile(isInvoiceSwitchExistsAndChecked(), () =>
            {
                share(ViewModel.historicalOrdersModelInspector.InvoiceFile);
            });
        }
    }
}
