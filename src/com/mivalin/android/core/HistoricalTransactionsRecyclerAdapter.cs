/*
 * Shows a list of past orders that MvvmCross binds to the view model's HistoricalOrders. Every new
 * list assigned to ItemsSource redraws all rows. Each row shows an order's id, checkout time and
 * total, and its view button stores that order id in the selected-order inspector and then
 * navigates to the invoice.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;
using System.Collections.Generic;

namespace com.mivalin.android.core
{
    public class HistoricalTransactionsRecyclerAdapter : RecyclerView.Adapter
    {
        private Context mContext;
        private IClickListener clickListener;
        private List<SmartOrder> _itemsSource;
        /// <summary>
        /// The cast gives null when the context is not a HistoricalTransactionsView, and the
        /// constructor's binding call uses this value.
        /// </summary>
        HistoricalTransactionsView mainView => mContext as HistoricalTransactionsView;
        public List<SmartOrder> ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                NotifyDataSetChanged();
            }
        }

        public HistoricalTransactionsRecyclerAdapter(Context context)
        {
            mContext = context;
            clickListener = new RecyclerClickListener(
                                     (View view, int position) =>
                                     {
                                     }, null);
            mainView.CreateBinding(this)
                .For(source => source.ItemsSource)
                .To<Shared.HistoricalTransactionsViewModel>(vm => vm.historicalOrdersModelInspector.HistoricalOrders).Apply();
        }

        /// <summary>
        /// A null list counts as zero rows, so the adapter can be attached before the binding has
        /// delivered any data.
        /// </summary>
        public override int ItemCount=> ItemsSource?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = ItemsSource[position];
            var itemHolder = holder as HistoricalTransactionViewHolder;
            // Appending an empty string turns the id into its text form.
            itemHolder.historicalTransactionId.Text = item.id + "";
            itemHolder.historicalTransactionDate.Text = item.checkoutTimeStr;
            itemHolder.historicalTransactionAmount.Money = item.totalPrice;
            itemHolder.viewHistoricalTransactionBtn.SetTag(Resource.Id.viewHistoricalTransactionBtn, item.id);
            // The handler captures this row's item, so the id written to the inspector is the one
            // for the order at this position. The inspector is initialized first and only then
            // given the id, and navigation comes last.
            itemHolder.viewHistoricalTransactionBtn.SetOnClickListener(new OnClickListener(() => 
            {
                var selectedHistoricalOrder = SmartResolver.GetInstance<ISelectedHistoricalOrderModelInspector>();
                selectedHistoricalOrder.Initialize();
                selectedHistoricalOrder.OrderId = item.id;
                SmartNavigator.Instance.Navigate<InvoiceViewModel>();
            }));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false for attachToRoot leaves the attaching of the inflated row to the
            // RecyclerView.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.historical_transaction_details, parent, false);
            return new HistoricalTransactionViewHolder(itemView, clickListener);
        }
    }
}
