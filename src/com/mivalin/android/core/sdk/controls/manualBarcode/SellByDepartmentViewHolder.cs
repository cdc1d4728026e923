/*
 * One page of the manual popup for selling by department: the user picks a department from an
 * autocomplete field, which swaps the field for a price entry, then approves a positive price.
 * Departments are read from IDepartmentsModelInspector.SaleableDepartments when the holder is
 * built, the Change link returns to the picker and clears both fields, and approve stays disabled
 * until the price parses above zero. Confirm passes the chosen Department and the price as a
 * double; decline calls onCancel.
 */
using System;
using System.Collections.Generic;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Shared;
using Shared.MivaLin.Views.Converters;
using Math = System.Math;
using Resource = Com.Mivalin.Android.Core.Sdk.Resource;
using AndroidStyle = Android.Text.Style;

namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    class SellByDepartmentViewHolder : global::Android.Support.V7.Widget.RecyclerView.ViewHolder, IKeyboardDismissable, AdapterView.IOnItemClickListener
    {
        AutoCompleteTextView departmentTextField;

        TextView approveBtn;
        TextView declineBtn;

        RelativeLayout priceViewBackground;
        TextView departmentTitleTV;
        TextView changeButton;

        EditText priceET;

        List<Department> departmentList;
        Department chosenDepartment;

        public SellByDepartmentViewHolder(View itemView, Action<Department, double> onConfirm, Action onCancel) : base(itemView)
        {
            departmentTextField = itemView.FindViewById<AutoCompleteTextView>(Resource.Id.autocompleteTextView);

            approveBtn = itemView.FindViewById<TextView>(Resource.Id.manualButtonApproveBT);
            declineBtn = itemView.FindViewById<TextView>(Resource.Id.manualButtonCancelBT);

            priceViewBackground = itemView.FindViewById<RelativeLayout>(Resource.Id.priceViewBackground);
            departmentTitleTV = itemView.FindViewById<TextView>(Resource.Id.departmentTextView);
            changeButton = itemView.FindViewById<TextView>(Resource.Id.changeButton);

            priceET = itemView.FindViewById<EditText>(Resource.Id.priceEditText);

            List<View> boldFonts = new List<View>() { approveBtn };
            List<View> regularFonts = new List<View>() { departmentTextField, declineBtn, departmentTitleTV, changeButton, priceET };

            FontsManager.Instance.overrideFonts(boldFonts, true);
            FontsManager.Instance.overrideFonts(regularFonts, false);

            declineBtn.SetOnClickListener(new OnClickListener(() => onCancel?.Invoke()));

            // The price is parsed again on click and anything at or below zero does nothing;
            // chosenDepartment is set in OnItemClick before the price view can appear.
            approveBtn.SetOnClickListener(new OnClickListener(() =>
            {
                var price = SmartCurrency.SmartDecimalParse(priceET.Text);

                if (price > decimal.Zero)
                {
                    onConfirm?.Invoke(chosenDepartment, Convert.ToDouble(price));
                }
            }));

            // Underlines the Change link's existing text across its whole length.
            string title = changeButton.Text;
            Android.Text.SpannableString content = new Android.Text.SpannableString(title);

            content.SetSpan(new Android.Text.Style.UnderlineSpan(), 0, title.Length, 0);
            changeButton.SetText(content, TextView.BufferType.Spannable);

            // Approve starts disabled because the price field starts empty.
            setApproveButtonEnabled(false);
            setupUI();

            // Read once at construction, so departments loaded after this holder is built are not
            // offered.
            departmentList = SmartResolver.GetInstance<IDepartmentsModelInspector>().SaleableDepartments;
            setupAutocomplete();
        }

        private void setupAutocomplete()
        {
            AutoCompleteAdapter adapter = new AutoCompleteAdapter(global::Android.App.Application.Context,
                Resource.Layout.autocomplete_dropdown_cell, departmentList);

            departmentTextField.Threshold = 0;

            departmentTextField.Adapter = adapter;

            departmentTextField.SetDropDownBackgroundResource(Resource.Drawable.autocomplete_textview_border);

            departmentTextField.OnItemClickListener = this;
        }

        private void setupUI()
        {
            priceViewBackground.Visibility = ViewStates.Gone;

            changeButton.SetOnClickListener(new OnClickListener(() =>
            {
                priceViewBackground.Visibility = ViewStates.Gone;
                departmentTextField.Visibility = ViewStates.Visible;

                departmentTextField.Text = "";
                priceET.Text = "";

                departmentTextField.RequestFocus();
            }));

            // Re-evaluated on every edit: empty, unparseable or non-positive text disables
            // approve; text that parses to a value such as 1.50 enables it.
            priceET.AddTextChangedListener(new OnEditTextChangeListener((string s) =>
            {
                decimal price = SmartCurrency.SmartDecimalParse(s);

                setApproveButtonEnabled(price > decimal.Zero);
            }));
        }

        /// <summary>
        /// Hides the soft keyboard for the window holding the department field, which is the same
        /// window as the price field on this page.
        /// </summary>
        public void dismissKeyboard()
        {
            var inputMethodManager = (global::Android.App.Application.Context.GetSystemService("input_method") as Android.Views.InputMethods.InputMethodManager);
            inputMethodManager?.HideSoftInputFromWindow(departmentTextField.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
        }

        private void setApproveButtonEnabled(bool enabled)
        {
            int backgroundResId = enabled ? Resource.Drawable.layout_rounded_manual_done : Resource.Drawable.layout_rounded_manual_done_disabled;
            approveBtn.SetBackgroundResource(backgroundResId);
            approveBtn.Enabled = enabled;
        }

        /// <summary>
        /// position indexes the filtered dropdown, so it is mapped through getSuggestedDepartments,
        /// whose order matches the filtered names; indexing departmentList directly would pick the
        /// wrong department after filtering.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            List<Department> suggestedDepartments = (departmentTextField.Adapter as AutoCompleteAdapter).getSuggestedDepartments();
            chosenDepartment = suggestedDepartments[position];

            showPriceView();
        }

        /// <summary>
        /// Hides the picker, shows the price entry titled with the chosen name and moves focus to
        /// the price.
        /// </summary>
        private void showPriceView()
        {
            priceViewBackground.Visibility = ViewStates.Visible;
            departmentTextField.Visibility = ViewStates.Gone;

            departmentTitleTV.Text = chosenDepartment.ToString() ?? "";
            priceET.RequestFocus();
        }
    }
}
