/*
 * Lets the user pick a server environment from a dropdown, edit the server IP, and set a proxy
 * host, with both text fields bound to the view model. Each dropdown position calls a view model
 * method that applies that environment. The initial position is worked out by comparing ServerIP
 * with the configured IPs. Save stores the configuration and then applies the proxy text.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using com.mivalin.android.core.sdk;
using System;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "SettingsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : BaseView<SettingsViewModel>

    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.view_settings);

            // Position 0 is treated as unset and is worked out again from ServerIP; any other
            // stored position is kept.
            if (ViewModel.selectedEnvPosition == 0)
            {
                ViewModel.selectedEnvPosition = getSelected();
            }

            setNavBar();
            setSaveButton();
        }

        protected override void LoadView()
        {
            this.CreateBinding(FindViewById<EditText>(Resource.Id.serverIpEditText))
             .For(v => v.Text)
             .To<SettingsViewModel>(vm => vm.ServerIP)
             .Apply();

            this.CreateBinding(FindViewById<EditText>(Resource.Id.proxyEditText))
             .For(v => v.Text)
             .To<SettingsViewModel>(vm => vm.ProxyHost)
            .Apply();

            // The dropdown is filled before base.LoadView runs.
            setSpinner();


            base.LoadView();
        }

        private void setSaveButton()
        {
            Button saveButton = FindViewById<Button>(Resource.Id.saveButton);


            safeClickImposer.Impose(saveButton, () =>
            {
                ViewModel.SaveConf();
                EditText proxyIp = FindViewById<EditText>(Resource.Id.proxyEditText);
                // The proxy is applied from the edit text's current text after SaveConf has run.
                ViewModel.ChangeProxyServer(proxyIp.Text);
            });
        }

        private void setSpinner()
        {
            SmartDropdownView dropdownView = FindViewById<SmartDropdownView>(Resource.Id.serverDropdownView);


            dropdownView.dropdownItemsStr = ViewModel.Addresses;
            // Addresses must have an entry at selectedEnvPosition, or the index throws.
            dropdownView.selectedItemText = new Java.Lang.String(ViewModel.Addresses[ViewModel.selectedEnvPosition]);


            dropdownView.SetOnItemSelected((position) =>
            {
                onItemDropdownSelected(dropdownView, position);
            });
        }

        private void onItemDropdownSelected(SmartDropdownView dropdownView, int position)
        {

            ViewModel.selectedEnvPosition = position;


            dropdownView.selectedItemText = new Java.Lang.String(ViewModel.Addresses[position]);


            // These positions match getSelected: 0 production, 1 manual entry, 2 QA, 3 UAT, 4 dev.
            // Any other position only updates the shown text.
            switch (position)
            {
                case 0:
                    ViewModel.setToProduction();
                    break;
                case 1:
                    // Manual entry focuses the IP field and opens the keyboard so the user can
                    // type an address.
                    showKeyboard();
                    ViewModel.setToBlank();
                    break;
                case 2:
                    ViewModel.setToQa();
                    break;
                case 3:
                    ViewModel.setToUat();
                    break;
                case 4:
                    ViewModel.setToDev();
                    break;
            }

        }

        /// <summary>
        /// Example: if ServerIP equals QA_IP the result is 2; if it matches none of the four
        /// configured IPs the result is 1, the manual-entry slot.
        /// </summary>
        private int getSelected()
        {
            string currIpValue = ViewModel.ServerIP;      
            if (currIpValue == SmartResolver.GetInstance<IConfigurationFlag>().ServerIp())
            {
                return 0;
            }
            else

            if (currIpValue == SmartResolver.GetInstance<IConfigurationFlag>().QA_IP())
            {
                return 2;
            }
            else

            if (currIpValue == SmartResolver.GetInstance<IConfigurationFlag>().UAT_IP())
            {
                return 3;
            }
            else

            if (currIpValue == SmartResolver.GetInstance<IConfigurationFlag>().Dev_Ip())
            {
                return 4;
            }

            return 1;
        }

        private void showKeyboard()
        {
            EditText et = FindViewById<EditText>(Resource.Id.serverIpEditText);

            et.RequestFocus();
            GetSystemService(InputMethodService);

            Android.Views.InputMethods.InputMethodManager imm =
           ((Android.Views.InputMethods.InputMethodManager)this.GetSystemService(InputMethodService));
            // The Implicit flag asks for the keyboard without forcing it, so the system can
            // decline.
            imm.ShowSoftInput(et, Android.Views.InputMethods.ShowFlags.Implicit);
        }


        public override void OnBackPressed()
        {
            if (backPressed)
                return;

            // Navigation is left to ViewModel.GoBack; Finish is not called here.
            backPressed = true;
            ViewModel.GoBack();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // A garbage collection is forced each time the activity pauses.
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
