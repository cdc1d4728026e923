/*
 * Lists payment options bound to PaymentOptionsViewModel.PaymentOptions, showing each option's
 * localized title and an icon. A tap on a row executes the view model's PaymentSelectedCommand
 * with the tapped option. The context is held weakly, and the click handler gets it back when it
 * needs the view model.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    public class PaymentOptionsRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// A weak reference keeps the adapter from holding the activity in memory on its own.
        /// </summary>
        private WeakReference<Context> _weakContext;
        private IClickListener clickListener;
        private List<PaymentOption> _itemsSource;
        public List<PaymentOption> ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                NotifyDataSetChanged();
            }
        }

        public PaymentOptionsRecyclerAdapter(Context context)
        {
            _weakContext = new WeakReference<Context>(context);
            clickListener = new RecyclerClickListener(
                                     (View view, int position) =>
                                     {
                                         // Casts the context back to PaymentOptionsView to reach
                                         // its view model, then passes the option at the clicked
                                         // position, so ItemsSource must still hold that index.
                                         _weakContext.TryGetTarget(out Context weakContext);
                                         ((PaymentOptionsView)weakContext).ViewModel.PaymentSelectedCommand.Execute(ItemsSource[position]);
                                     }, null);
            // The context must be a PaymentOptionsView; any other context gives the binding a null
            // owner.
            (context as PaymentOptionsView).CreateBinding(this)
                .For(source => source.ItemsSource)
                .To<PaymentOptionsViewModel>(vm => vm.PaymentOptions).Apply();
        }

        public override int ItemCount => ItemsSource?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = ItemsSource[position];
            var itemHolder = holder as PaymentOptionsViewHolder;
            // titleKey is used twice, once as the localization key for the title and once as the
            // name of the drawable field.
            var titleText = LanguageUtils.LocalizedString(item.titleKey);
            itemHolder.paymentOptionTitle.Text = titleText;

            try
            {
                // Reflection finds the Resource.Drawable field with the same name as titleKey.
                // When no such field exists, GetField returns null and GetValue throws; the catch
                // below swallows this, so the row gets no new icon.
                int drawableID = (int)typeof(Resource.Drawable).GetField(item.titleKey).GetValue(null);
                // OSCases options get a title but never have an icon set here.
                if (item.paymentOptionsType != PaymentOptionsType.OSCases)
                {
                    var drawable = ContextCompat.GetDrawable(Android.App.Application.Context, drawableID);
                    itemHolder.paymentImageView.SetImageDrawable(drawable);
                }
            }
            catch { }
            
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.payment_options_row, parent, false);
            return new PaymentOptionsViewHolder(itemView, clickListener);
        }
    }
}
