/*
 * Builds the pages of the manual entry popup for a recycler view. Each page's view type is its own
 * position, so OnCreateViewHolder picks the page by number: 0 is the barcode page and any other
 * number is the department page. OnBindViewHolder records each bound holder by position, and
 * dismissKeyboard uses that record to hide the keyboard of a page. The confirm and cancel
 * callbacks given to the constructor are handed on to the page holders unchanged.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using com.mivalin.devices.api;
using Shared;
using Resource = Com.Mivalin.Android.Core.Sdk.Resource;

namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    /// <summary>
    /// The pages of the manual entry popup: typing a barcode, and, when a department handler is
    /// given (operators), selling by department with a price.
    /// </summary>
    public class ManualButtonRecyclerAdapter : RecyclerView.Adapter
    {
        private readonly Action<SmartBarcode> onBarcodeConfirm;
        private readonly Action onCancel;
        private readonly Action<Department, double> onDepartmentConfirm;
        /// <summary>
        /// Position to the last holder bound there. It is filled only by OnBindViewHolder and read
        /// only by dismissKeyboard.
        /// </summary>
        private readonly Dictionary<int, RecyclerView.ViewHolder> pages = new Dictionary<int, RecyclerView.ViewHolder>();

        public ManualButtonRecyclerAdapter(Action<SmartBarcode> onBarcodeConfirm, Action onCancel, Action<Department, double> onDepartmentConfirm)
        {
            this.onBarcodeConfirm = onBarcodeConfirm;
            this.onCancel = onCancel;
            this.onDepartmentConfirm = onDepartmentConfirm;
        }

        /// <summary>
        /// With no department handler there is one page, the barcode page. With a handler there are
        /// two.
        /// </summary>
        public override int ItemCount => onDepartmentConfirm == null ? 1 : 2;

        /// <summary>
        /// The view type equals the position, so the recycler never gives the barcode page's holder
        /// to the department page or the other way round.
        /// </summary>
        public override int GetItemViewType(int position) => position;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var context = parent.Context;
            if (viewType == 0)
            {
                return new BarcodePageHolder(context, onBarcodeConfirm, onCancel);
            }
            var page = LayoutInflater.From(context).Inflate(Resource.Layout.sell_by_department_cell, parent, false);
            return new SellByDepartmentViewHolder(page, onDepartmentConfirm, onCancel);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // A rebind at the same position replaces the earlier holder, so dismissKeyboard always
            // reaches the holder that is bound now.
            pages[position] = holder;
        }

        /// <summary>
        /// Hides the keyboard of the page at the position, before leaving it.
        /// </summary>
        public void dismissKeyboard(int position)
        {
            RecyclerView.ViewHolder page;
            // A position that was never bound has no entry, so the call does nothing. A holder
            // that is not IKeyboardDismissable is skipped by the cast.
            if (pages.TryGetValue(position, out page))
            {
                (page as IKeyboardDismissable)?.dismissKeyboard();
            }
        }

        /// <summary>
        /// The buttons get fixed ids so the holder can find them with FindViewById right after this
        /// call.
        /// </summary>
        private static void addButtons(ViewGroup page)
        {
            var context = page.Context;
            page.AddView(new TextView(context) { Id = Resource.Id.manualButtonApproveBT, Text = LanguageUtils.LocalizedString("approve") });
            page.AddView(new TextView(context) { Id = Resource.Id.manualButtonCancelBT, Text = LanguageUtils.LocalizedString("cancel") });
        }

        /// <summary>
        /// The barcode page: the typed barcode is confirmed as entered by hand; an empty one is
        /// ignored.
        /// </summary>
        private class BarcodePageHolder : RecyclerView.ViewHolder, IKeyboardDismissable
        {
            private readonly EditText barcodeEditText;

            public BarcodePageHolder(Context context, Action<SmartBarcode> onConfirm, Action onCancel) : base(new LinearLayout(context) { Orientation = Orientation.Vertical })
            {
                var page = (ViewGroup)ItemView;
                // The id is looked up by name at run time. If no such id resource exists,
                // GetIdentifier returns 0.
                barcodeEditText = new EditText(context) { Id = context.Resources.GetIdentifier("manualBarcodeEditText", "id", context.PackageName) };
                barcodeEditText.Hint = LanguageUtils.LocalizedString("manualBarcodeTitle");
                page.AddView(barcodeEditText);
                addButtons(page);
                var approve = page.FindViewById<TextView>(Resource.Id.manualButtonApproveBT);
                var cancel = page.FindViewById<TextView>(Resource.Id.manualButtonCancelBT);
                FontsManager.Instance.overrideFonts(new List<View> { approve }, true);
                FontsManager.Instance.overrideFonts(new List<View> { barcodeEditText, cancel }, false);
                approve.SetOnClickListener(new OnClickListener(() =>
                {
                    // Trimming makes whitespace-only input count as empty. For example, "  "
                    // becomes "" and the tap is ignored.
                    var barcode = barcodeEditText.Text?.Trim();
                    if (string.IsNullOrEmpty(barcode))
                    {
                        return;
                    }
                    // The keyboard is hidden before the callback runs, because the callback may
                    // move the popup off this page.
                    dismissKeyboard();
                    // Every confirmed barcode is tagged EAN13 whatever its length, so a typed
                    // "123" is still sent as EAN13.
                    onConfirm?.Invoke(new SmartBarcode { Data = barcode, BarcodeType = BarcodeType.EAN13 });
                }));
                cancel.SetOnClickListener(new OnClickListener(() =>
                {
                    dismissKeyboard();
                    onCancel?.Invoke();
                }));
            }

            public void dismissKeyboard()
            {
                // The keyboard is closed through the edit text's window token. A missing input
                // service is skipped.
                var inputMethodManager = ItemView.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
                inputMethodManager?.HideSoftInputFromWindow(barcodeEditText.WindowToken, HideSoftInputFlags.None);
            }
        }
    }
}
