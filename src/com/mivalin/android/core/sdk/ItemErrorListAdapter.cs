/*
 * Adapts a list of item errors for a ListView. It renders two kinds of rows, chosen per row by
 * whether the entry has a description. Entries without a description become offline rows showing
 * the barcode and a localized error title. Entries with a description become calculation-error
 * rows showing an item image and the description. When the first entry is an offline one, the
 * constructor inserts a header entry at position 0, and that row is styled as a title. AddItems
 * appends only entries not already in the list.
 */
using System;
using System.Collections.Generic;
using Android;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Support.V4.Content;
using Android.Graphics;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class ItemErrorListAdapter : BaseAdapter
    {
        private LayoutInflater mInflater;
        private List<ItemErrorDto> mDataSource;

        /// <summary>
        /// Keeps the caller's list itself, so the header inserted below and any items added later
        /// also change that list.
        /// </summary>
        public ItemErrorListAdapter(List<ItemErrorDto> itemErrors, Context context)
        {
            mDataSource = itemErrors;
            mInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            ItemErrorDto itemErrorDto = new ItemErrorDto();
            // An empty list gets no header, and Count stays 0 until AddItems.
            if (itemErrors.Count <= 0)
            {
                return;
            }
            // Only the first entry decides whether a header is added.
            bool isOffline = string.IsNullOrEmpty(itemErrors[0].description);

            if (isOffline)
            {
                itemErrorDto.barcode = LanguageUtils.LocalizedString("errorOfflineListBarcodeText");
                itemErrorDto.error = LanguageUtils.LocalizedString("errorOfflineListErrorText");
                itemErrorDto.errorCode = SmartException.ItemErrorDtoErrorTitleExceptionCode;
                // Shifts every entry down by one position, so position 0 is the header row. Its
                // errorCode selects the localized text shown in its error column.
                mDataSource.Insert(0, itemErrorDto);
            }
        }

        /// <summary>
        /// Items already present are skipped, later items in the batch are still added, and the
        /// list is refreshed either way.
        /// </summary>
        public void AddItems(List<ItemErrorDto> items)
        {
            foreach (ItemErrorDto item in items)
            {
                // Uses the list's equality check for ItemErrorDto. A duplicate within the same
                // batch is skipped too, because its first copy has already been added.
                if (mDataSource.Contains(item))
                {
                    continue;
                }

                mDataSource.Add(item);
            }
            // Notifies even when every item was skipped.
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Decided per row, so offline and calculation-error rows can appear in one list.
            if (string.IsNullOrEmpty(mDataSource[position].description))
            {
                return handleOfflineRowView(position, convertView, parent);
            }
            else
            {
                return handleBasketCalculationErrorRowView(position, convertView, parent);
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return mDataSource[position].barcode;
        }

        public override long GetItemId(int position)
        {
            // The id is the position, so ids move when the header is inserted.
            return position;
        }

        public override int Count
        {
            get { return mDataSource.Count; }
        }

        private View handleOfflineRowView(int position, View convertView, ViewGroup parent)
        {
            // convertView is not reused; every call inflates a new row.
            View rowView = mInflater.Inflate(Resource.Layout.offline_list_error_row, parent, false);
            TextView barcodeTextView = rowView.FindViewById<TextView>(Resource.Id.barcodeTextView);
            TextView errorTextView = rowView.FindViewById<TextView>(Resource.Id.errorTextView);

            // Only the language code "he" gets right gravity; every other language gets left.
            if (LanguageUtils.GetLanguage().Equals("he")) {
                barcodeTextView.Gravity = GravityFlags.Right;
                errorTextView.Gravity = GravityFlags.Right;
            } else {
                barcodeTextView.Gravity = GravityFlags.Left;
                errorTextView.Gravity = GravityFlags.Left;
            }

            ItemErrorDto itemErrorDto = mDataSource[position];
            barcodeTextView.Text = itemErrorDto.barcode;
            // The error column shows the string for "Title_" plus errorCode, so an errorCode of 5
            // looks up "Title_5".
            errorTextView.Text = LanguageUtils.LocalizedString("Title_" + itemErrorDto.errorCode);

            // On an offline list, position 0 holds the inserted header, so this styles the column
            // titles.
            if (position == 0)
            {
                setTitles(barcodeTextView);
                setTitles(errorTextView);
            }
            return rowView;
        }

        private View handleBasketCalculationErrorRowView(int position, View convertView, ViewGroup parent)
        {
            View rowView = mInflater.Inflate(Resource.Layout.basketCalculationErrorRow, parent, false);
            ImageView imageView = rowView.FindViewById<ImageView>(Resource.Id.errorItemDtoImage);
            TextView descriptionTextView = rowView.FindViewById<TextView>(Resource.Id.errorItemDtoDescription);

            ItemErrorDto itemErrorDto = mDataSource[position];
            descriptionTextView.Text = itemErrorDto.description;

            var associator = new ImageViewItemAssociator();
            associator.associate(imageView, itemErrorDto);

            return rowView;
        }

        void setTitles(TextView title)
        {
            // Title rows use 17sp text and the errorSubtitlesColor resource.
            title.SetTextSize(Android.Util.ComplexUnitType.Sp, 17);
            title.SetTextColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.errorSubtitlesColor)));
        }
    }
}
