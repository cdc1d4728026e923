/*
 * Drives the side menu list. GetView turns each MenuComponent into one of several cell kinds
 * (plain text, transaction number, item count, language or currency dropdown, separator, admin
 * greeting), reading the current order, app configuration and operator state from lifecycle
 * managers resolved when the adapter is built. Row taps flow from OnItemClick through a
 * RecyclerClickListener to onRowClick and RowClicked, while dropdown picks raise LanguageSelected
 * or CurrencySelected with a code. Language names and currency cultures are captured once in the
 * constructor, and dropdown positions are mapped back through such lists, so their order must
 * match what the dropdowns show.
 */
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk.tools;
using Java.Lang;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace com.mivalin.android.core.sdk
{
    public class MenuListAdapter : BaseAdapter, AdapterView.IOnItemClickListener, View.IOnTouchListener
    {
        /// <summary>
        /// Raised for row taps with the tapped component; dropdown choices are reported through the
        /// two events below instead.
        /// </summary>
        public EventHandler<Shared.MenuComponent> RowClicked { get; set; }
        /// <summary>
        /// Receives the code of the newly picked language, looked up by its dropdown position.
        /// </summary>
        public EventHandler<string> LanguageSelected;
        /// <summary>
        /// Receives the code of the culture at the picked currency dropdown position.
        /// </summary>
        public EventHandler<string> CurrencySelected;
        private List<MenuComponent> componnentLists;
        private LayoutInflater mInflater;
        /// <summary>
        /// Set by OnTouch and reset whenever a dropdown cell is built.
        /// </summary>
        private bool userSelect;
        /// <summary>
        /// Display names, in the order the language dropdown lists them.
        /// </summary>
        private readonly List<string> languages;
        /// <summary>
        /// Cultures in the order used to turn a currency dropdown position back into a code.
        /// </summary>
        private readonly List<Currency> cultures;

        private IClickListener clickListener;

        /// <summary>
        /// Called when the log-out image in the admin header cell is tapped.
        /// </summary>
        public Action adminSignOutClickListener;

        public MenuListAdapter(List<MenuComponent> componnents, Android.Content.Context context)
        {
            // Snapshots taken once; later changes to the supported lists do not reach this
            // adapter's dropdowns.
            languages = new List<string>(Shared.LanguageUtils.GetSupportedLanguageNames());
            cultures = new List<Currency>(Shared.CultureUtils.getCultures());

            componnentLists = componnents;
            mInflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
            // Every row tap ends up in onRowClick through this listener.
            clickListener = new RecyclerClickListener(onRowClick);
        }

        public override int Count => componnentLists.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            var component = componnentLists[position];
            return new JavaObjectWrapper<MenuComponent> { Obj = component };
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// These resolve during field initialization, before the constructor body runs, so the
        /// resolver must already have them registered when the adapter is created.
        /// </summary>
        private IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
        private IUserLifecycleManager userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            MenuComponent component = componnentLists[position];

            View row = null;
            switch (component)
            {
                case MenuComponent.Transaction:
                    {
                        row = generateTransactionCell(parent);
                        break;
                    }
                case MenuComponent.Cart:
                    {
                        var carts = transactionLifecycleManager.GetSmartOrder()?.carts;
                        CartType? cartType;
                        // carts?.Count > 0 is false when carts is null, so a missing order, an
                        // empty cart list or an untyped first cart all fall to the configured
                        // default.
                        if (carts?.Count > 0 && carts != null && carts[0]?.type != null)
                        {
                            cartType = carts?[0].type;
                        }
                        else
                        {
                            // The fallback is the first supported cart type from configuration.
                            cartType = new CartType?(SmartResolver.GetInstance<Shared.ICartTypesConfiguration>().SupportedCartTypes[0]);
                        }
                        // Multiple carts show a manage entry, otherwise a scan entry; Trolley
                        // picks the cart wording and any other type the basket wording, e.g. a
                        // single-cart setup with a Trolley gives scanCart.
                        if (applicationLifecycleManager.GetAppConfiguration().userFlowConfiguration.allowMultipleCarts)
                        {
                            row = generateGeneralCell(parent, LanguageUtils.LocalizedString(cartType == CartType.Trolley ? "manageCarts" : "manageBaskets"));
                        }
                        else
                        {
                            row = generateGeneralCell(parent, LanguageUtils.LocalizedString(cartType == CartType.Trolley ? "scanCart" : "scanBasket"));
                        }
                        break;
                    }
                case MenuComponent.EditOwnedBags:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("editOwnedBags"));
                        break;
                    }
                case MenuComponent.Items:
                    {
                        row = generateItemsCell(parent);
                        break;
                    }
                case MenuComponent.Language:
                    {
                        row = generateLanguageCell(parent);
                        break;
                    }
                case MenuComponent.Currency:
                    {
                        row = generateCurrencyCell(parent);
                        break;
                    }
                case MenuComponent.Reset:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("resetOrder"));
                        break;
                    }
                case MenuComponent.NewOrder:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("startNewOrderText"));
                        break;
                    }
                case MenuComponent.PushOrder:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("overrideValidation"));
                        break;
                    }
                case MenuComponent.RateExperience:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("rateExperience"));
                        break;
                    }
                case MenuComponent.History:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("myOrders"));
                        break;
                    }
                case MenuComponent.Feedback:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("feedback"));
                        break;
                    }
                case MenuComponent.Eula:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("termsAndConditions"));
                        break;
                    }
                case MenuComponent.Mock:
                    {
                        // The label names the mode the app would switch to: in mock mode the row
                        // reads switchTo followed by the lowercased online text, otherwise by the
                        // offline text.
                        var labelStatus = LanguageUtils.LocalizedString(applicationLifecycleManager.GetApplicationAttributes().isMock ? "online" : "offline");
                        row = generateGeneralCell(parent, $"{LanguageUtils.LocalizedString("switchTo")} {labelStatus.ToLower()}");
                        break;
                    }
                case MenuComponent.Separator:
                    {
                        row = generateSeparatorCell(parent);
                        break;
                    }
                case MenuComponent.AdminHeader:
                    {
                        row = generateAdminHeaderCell(parent);
                        break;
                    }
                case MenuComponent.AdminOrders:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("orders"));
                        break;
                    }
                case MenuComponent.AdminWaves:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("waves"));
                        break;
                    }
                case MenuComponent.Sampling:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("sampling"));
                        break;
                    }
                case MenuComponent.AdminStoreSelection:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("adminStoreSelection"));
                        break;
                    }
                case MenuComponent.ChangeServer:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("changeServer"));
                        break;
                    }
                case MenuComponent.ChangePassword:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("changePass"));
                        break;
                    }
                case MenuComponent.ExitEditMode:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("exitEditMode"));
                        break;
                    }
                case MenuComponent.SwitchScanner:
                    {
                        if(applicationLifecycleManager.GetUnmutableAttributes().showSwitchScannerMenuComponent)
                        {
                            // Names the scanner currently active: Laser gives laserScanner, any
                            // other type cameraScanner.
                            var scannerType = SmartResolver.GetInstance<IScannerChooser>().currentScannerType == ScannerType.Laser ? "laserScanner" : "cameraScanner";
                            var text = "switchScanner";
                            // The localized switchScanner text is used as a format string whose
                            // first placeholder receives the localized scanner name.
                            var title = string.Format(LanguageUtils.LocalizedString(text), LanguageUtils.LocalizedString(scannerType));
                            row = generateGeneralCell(parent, title);
                        }
                        break;
                    }
                case MenuComponent.RetailerDeepLink:
                    {
                        row = generateGeneralCell(parent, LanguageUtils.LocalizedString("retailerDeepLink"));
                        break;
                    }
            }

            // Components without a case, or SwitchScanner with its flag off, get an empty view.
            return row ?? new View(parent.Context);
        }

        private View generateTransactionCell(ViewGroup parent)
        {
            View row = mInflater.Inflate(Resource.Layout.menuTransactionCell, parent, false);
            TextView titleTextView = row.FindViewById<TextView>(Resource.Id.titleTextView);

            // With no current order the title is left empty instead of showing a number.
            if (transactionLifecycleManager.GetSmartOrder() == null)
            {
                titleTextView.Text = "";
            }
            else
            {
                titleTextView.Text = $"{LanguageUtils.LocalizedString("transactionNumber")} {transactionLifecycleManager.GetSmartOrder().id.ToString()}";
            }

            return row;
        }

        private View generateGeneralCell(ViewGroup parent, string text)
        {
            View row = mInflater.Inflate(Resource.Layout.menuCell, parent, false);
            TextView titleTextView = row.FindViewById<TextView>(Resource.Id.titleTextView);

            titleTextView.Text = text;

            return row;
        }

        private View generateItemsCell(ViewGroup parent)
        {
            View row = mInflater.Inflate(Resource.Layout.menuItemsCell, parent, false);

            // These null checks let a layout lacking either view still render; the count shows 0
            // when there is no order.
            if (row == null)
            {
                return null;
            }

            TextView titleTextView = row.FindViewById<TextView>(Resource.Id.titleTextView);
            if (titleTextView != null)
            {
                titleTextView.Text = LanguageUtils.LocalizedString("numberOfItems");
            }

            TextView numberOfItemsTextView = row.FindViewById<TextView>(Resource.Id.numberOfItemsTextView);
            if (numberOfItemsTextView != null)
            {
                var smartOrder = transactionLifecycleManager.GetSmartOrder();
                numberOfItemsTextView.Text = smartOrder != null ? (smartOrder.totalItems.ToString() ?? "") : "0";
            }

            return row;
        }

        private View generateLanguageCell(ViewGroup parent)
        {
            var menuRowTitle = LanguageUtils.LocalizedString("language");
            // -1 when the current language name is not in the list, in which case no option is
            // bolded.
            var selectedPosition = getSelectedLanguage();
            string selectedItem = LanguageUtils.GetLongLanguage();

            List<ICharSequence> options = new List<ICharSequence>();

            for (var i = 0; i < languages.Count; i++)
            {
                var item = languages[i];
                var isSelectedItem = i == selectedPosition;
                SpannableStringBuilder builder = new SpannableStringBuilder(item);
                if (isSelectedItem)
                {
                    // The current language is bolded across its whole name.
                    builder.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, item.Length, (SpanTypes.ExclusiveInclusive));
                }
                options.Add(builder);
            }

            Action<int> onItemSelected = position => {
                var configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();
                // Position indexes the supported codes list, so it must be in the same order as
                // the names in languages for the right code to be sent.
                var newSelectedLanguage = LanguageUtils.GetSupportedLanguageCodes()[position];
                LanguageSelected?.Invoke(this, newSelectedLanguage.code);
            };

            // The closed dropdown initially shows the current language's long name, even when it
            // matched no option.
            var currentSelectedLanguage = new SpannableStringBuilder(selectedItem);

            return generateDropdownCell(parent, menuRowTitle, options, currentSelectedLanguage, selectedPosition, onItemSelected);
        }

        private View generateCurrencyCell(ViewGroup parent)
        {
            // Index into cultures of the current culture, or -1; it drives both the bolding and
            // the ignore-reselect check in the dropdown callback.
            var selectedPosition = getSelectedCurrency();
            Action<int> onItemSelected = position => {
                var newSelectedCurrency = cultures[position];
                CurrencySelected?.Invoke(this, newSelectedCurrency.code);
            };

            // Each entry becomes one option shaped as its value, then " - ", then its key.
            var currencies = CultureUtils.GetCurrencySymbolsWithLocalizedNames();
            var dropdownArray = new List<string>();

            foreach (var item in currencies.Keys)
            {
                var value = $"{currencies[item]} - {item}";
                if (!dropdownArray.Contains(value))
                {
                    dropdownArray.Add(value);
                }
            }

            ICharSequence defaultEntry = null;
            // Both sizes are converted from dp to pixels for AbsoluteSizeSpan.
            var symbolTextSize = DpiToPixelConverter.Convert(13);
            var countryNameTextSize = DpiToPixelConverter.Convert(15);
            List<ICharSequence> options = new List<ICharSequence>();
            List<ICharSequence> titleOptions = new List<ICharSequence>();

            var localizedCurrencyNames = new List<string>(currencies.Keys);

            for (var i = 0; i < currencies.Count; i++)
            {
                var currencyCode = localizedCurrencyNames[i];
                var currencyName = currencies[currencyCode];
                var isSelected = i == selectedPosition;
                var itemValue = $"{currencyName} - {currencyCode}";
                // The title variant holds only the value, and is what the closed dropdown shows
                // after a pick.
                SpannableStringBuilder titleItensBuilder = new SpannableStringBuilder(currencyName);
                titleItensBuilder.SetSpan(new AbsoluteSizeSpan(countryNameTextSize), 0, currencyName.Length, (SpanTypes.ExclusiveInclusive));
                titleOptions.Add(titleItensBuilder);

                if (isSelected)
                {
                    // The closed dropdown initially shows the selected entry's value.
                    defaultEntry = new Java.Lang.String(currencyName);
                }

                SpannableStringBuilder optionsItemsBuilder = new SpannableStringBuilder(itemValue);
                // Example: value "Euro" with key "EUR" gives "Euro - EUR"; bold covers the first 4
                // characters, or all 10 for the selected entry, the first 4 take the 15 dp size
                // and " - EUR" the 13 dp size.
                optionsItemsBuilder.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, (isSelected) ? itemValue.Length : currencyName.Length, SpanTypes.ExclusiveInclusive);
                optionsItemsBuilder.SetSpan(new AbsoluteSizeSpan(countryNameTextSize), 0, currencyName.Length, (SpanTypes.ExclusiveInclusive));
                optionsItemsBuilder.SetSpan(new AbsoluteSizeSpan(symbolTextSize), currencyName.Length, itemValue.Length, (SpanTypes.ExclusiveInclusive));

                if (!options.Contains(optionsItemsBuilder))
                {
                    options.Add(optionsItemsBuilder);
                }
            }
            // If no entry matched the current culture, the closed dropdown shows the current
            // currency symbol instead.
            if (defaultEntry == null)
            {
                defaultEntry = new Java.Lang.String(CultureUtils.GetCurrencySymbol());
            }

            return generateDropdownCell(parent, LanguageUtils.LocalizedString("currency"), options, defaultEntry, selectedPosition, onItemSelected, titleOptions);
        }

        private View generateDropdownCell(ViewGroup parent, string menuRowTitle, List<ICharSequence> options, ICharSequence selectedItem, int selection, Action<int> onItemSelected, List<ICharSequence> titleOptions = null)
        {
            userSelect = false;
            View row = mInflater.Inflate(Resource.Layout.menuDropdownCell, parent, false);
            TextView titleTextView = row.FindViewById<TextView>(Resource.Id.titleTextView);
            SmartDropdownView dropdownView = row.FindViewById<SmartDropdownView>(Resource.Id.dropdownView);

            if (titleOptions == null)
            {
                // Without separate title texts, titles are plain-string copies of the options,
                // which drops their spans such as bold.
                titleOptions = new List<ICharSequence>(CharSequence.ArrayFromStringArray(CharSequence.ArrayToStringArray(options.ToArray())));
            }

            titleTextView.Text = menuRowTitle;

            dropdownView.dropdownItems = options;
            // The initial closed text comes from the caller, not from titleOptions.
            dropdownView.selectedItemText = selectedItem;

            Action<int> localCallback = pos =>
            {
                // Picking the option that was selected when the cell was built does nothing: no
                // title change, no hide and no event.
                if (pos == selection)
                    return;
                dropdownView.selectedItemText = titleOptions[pos];
                // The dropdown is asked to close before the selection callback runs.
                dropdownView.HideDropdown(animated: false, contentSelected: false);
                onItemSelected?.Invoke(pos);
            };

            dropdownView.SetOnItemSelected(localCallback);

            return row;
        }

        private View generateSeparatorCell(ViewGroup parent)
        {
            View separator = mInflater.Inflate(Resource.Layout.menuSeparator, parent, false);
            return separator;
        }

        private View generateAdminHeaderCell(ViewGroup parent)
        {
            View row = mInflater.Inflate(Resource.Layout.menuAdminHeaderCell, parent, false);
            TextView titleTextView = row.FindViewById<TextView>(Resource.Id.titleTextView);

            titleTextView.Text = LanguageUtils.LocalizedString("hello") + " " + userLifecycleManager.GetOperatorName();

            ImageView logOutButton = row.FindViewById<ImageView>(Resource.Id.adminLogOutButton);
            logOutButton.SetOnClickListener(new OnClickListener(() => {
                adminSignOutClickListener?.Invoke();
            }));


            return row;
        }

        private class SpinnerContainerViewChangeListener : Java.Lang.Object, Android.Views.View.IOnLayoutChangeListener
        {
            private Action<int> callback;

            public SpinnerContainerViewChangeListener(Action<int> callback)
            {
                this.callback = callback;
            }

            public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                // Removes itself first so the callback fires only for the first layout pass after
                // registration.
                v.RemoveOnLayoutChangeListener(this);

                var marginLayoutParams = v.LayoutParameters as ViewGroup.MarginLayoutParams;

                // Reports the view's measured width minus its end margin.
                callback(v.MeasuredWidth - marginLayoutParams.MarginEnd);
            }
        }

        private class OnSpinnerItemSelectedListener : Java.Lang.Object, AdapterView.IOnItemSelectedListener
        {
            private Action<int> callback;

            public OnSpinnerItemSelectedListener(Action<int> callback)
            {
                this.callback = callback;
            }

            public void OnItemSelected(AdapterView parent, View view, int position, long id)
            {
                callback?.Invoke(position);
            }

            /// <summary>
            /// Clearing the selection is ignored; only picks reach the callback.
            /// </summary>
            public void OnNothingSelected(AdapterView parent)
            {

            }
        }

        private enum DetailsType
        {
            Intervention,
            Tasks
        }

        private int getSelectedLanguage()
        {
            // Stays -1 when no name matches.
            var selectedLanguage = -1;
            var selectedLongLanguage = LanguageUtils.GetLongLanguage();

            for (var i = 0; i < languages.Count; i++)
            {
                if (languages[i] == selectedLongLanguage)
                {
                    selectedLanguage = i;
                    break;
                }
            }

            return selectedLanguage;
        }

        private int getSelectedCurrency()
        {
            var selectedCurrency = -1;
            // Compared against each culture's name, not its code.
            var selectedLongCurrency = CultureUtils.GetCulture();

            for (var i = 0; i < cultures.Count; i++)
            {
                if (cultures[i].name == selectedLongCurrency)
                {
                    selectedCurrency = i;
                    break;
                }
            }

            return selectedCurrency;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            var component = componnentLists[position];

            // Language and AdminHeader rows go through the listener's plain OnClick, all others
            // through onSafeClick; the listener was built around onRowClick.
            if ((component == MenuComponent.Language || component == MenuComponent.AdminHeader))
            {
                clickListener.OnClick(view, position);
            }
            else
            {
                clickListener.onSafeClick(view, position);
            }
        }

        private void onRowClick(View view, int position)
        {
            var component = componnentLists[position];
            RowClicked?.Invoke(this, component);
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            userSelect = true;
            // Returning false leaves the touch unconsumed, so normal click and scroll handling
            // still runs.
            return false;
        }
    }
}
