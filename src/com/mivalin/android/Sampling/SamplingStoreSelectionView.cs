/*
 * Portrait activity that lists stores in a RecyclerView under a search box. The list is filled in
 * two ways: the refreshTable binding to the view model's ItemsChanged reloads getStores whenever
 * that value changes, and every edit of the search text replaces the list with the result of
 * searchStore. A tap on a row travels from the view holder's OnClick through the adapter's
 * RecyclerClickListener and OnRowSelected to OnCellClick, which hands the Store to the view
 * model's storeSelected.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Shared;
using MvvmCross.Binding.BindingContext;
using com.mivalin.android.core.sdk;
using com.mivalin.Sampling.core;
using Android.Support.V4.Content;

namespace com.mivalin.android.Sampling
{
    [Activity(Label = "SamplingStoreSelectionView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SamplingStoreSelectionView : MenuableActivity<SamplingStoreSelectionViewModel>
    {
        private SamplingStoreSelectionAdapter recyclerAdapter;

        #region Lifecycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            setNavBar();
            setApproveImageColor();
            // Must run before setupSearchEditText, whose text watcher writes to recyclerAdapter.
            setupRecyclerView();

            setupSearchEditText();

            overrideFonts(false);
        }

        protected override void LoadView()
        {
            base.LoadView();

            // Set after base.LoadView. Each change of ItemsChanged triggers a full reload through
            // the refreshTable setter.
            this.CreateBinding(this).For(v => v.refreshTable).To((SamplingStoreSelectionViewModel vm) => vm.ItemsChanged).Apply();
        }

        #endregion Lifecycle

        #region View

        private void setApproveImageColor()
        {
            ImageView storeIconImageView = FindViewById<ImageView>(Resource.Id.storeIconImageView);
            int storeInstructionImageColorResource = Resource.Color.storeInstructionImageColor;
            int storeInstructionImageColorInt = ContextCompat.GetColor(this, storeInstructionImageColorResource);
            Android.Graphics.Color storeInstructionImageColor = new Android.Graphics.Color(storeInstructionImageColorInt);
            // Tints the store icon with the storeInstructionImageColor resource, using SrcAtop so
            // only the icon's own pixels are colored.
            storeIconImageView.SetColorFilter(storeInstructionImageColor, Android.Graphics.PorterDuff.Mode.SrcAtop);
        }

        #endregion View

        #region Recycler View


        private void setupRecyclerView()
        {
            var rv = FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.storesRecyclerView);
            // Vertical, not reversed: rows run top to bottom in list order.
            rv.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(this, Android.Support.V7.Widget.LinearLayoutManager.Vertical, false));

            recyclerAdapter = new SamplingStoreSelectionAdapter(OnCellClick);
            rv.SetAdapter(recyclerAdapter);
        }

        private void OnCellClick(Store store)
        {
            ViewModel.storeSelected(store);
        }

        #endregion Recycler View

        #region Admin Login

        protected override Boolean CanShowAdminLogin()
        {
            return false;
        }

        #endregion Admin Login

        #region Search Edit Text

        private void setupSearchEditText()
        {
            var onEditTextChangeListener = new OnEditTextChangeListener();
            onEditTextChangeListener.afterTextChanged(editable => {
                // Each edit asks the view model for a new filtered list and swaps it into the
                // adapter, which redraws every row.
                var stores = ViewModel.searchStore(editable.ToString());
                recyclerAdapter.Stores = stores;
            });

            var searchEditText = FindViewById<EditText>(Resource.Id.searchEditText);
            searchEditText.AddTextChangedListener(onEditTextChangeListener);
        }

        #endregion Search Edit Text

        #region Navigation

        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation()) {
                return;
            }

            backPressed = true;
            ViewModel.goBack();
        }

        /// <summary>
        /// Acts only as a binding trigger. The setter reloads the full list from getStores whatever
        /// value arrives, and the getter always returns false.
        /// </summary>
        public Boolean refreshTable
        {
            set
            {
                recyclerAdapter.Stores = ViewModel.getStores();
            }
            get {return false;}
        }

        #endregion Navigation

        #region Content View

        protected override int getContentView()
        {
            return Resource.Layout.view_sampling_store_selection;
        }

        #endregion Content View
    }

    #region Recyclerview adapters

    #region RecyclerView Adapter

    /// <summary>
    /// Adapter over a replaceable List&lt;Store&gt;, with one click listener built once and shared
    /// by every row's view holder.
    /// </summary>
    public class SamplingStoreSelectionAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        private Action<Store> onItemClick;
        private IClickListener clickListener;

        public List<Store> Stores { 
            get { 
                return _stores;
            }
            // Any assignment, even of the same list, redraws all rows through
            // NotifyDataSetChanged.
            set {
                _stores = value;
                NotifyDataSetChanged();
            }
        }
        private List<Store> _stores;

        public SamplingStoreSelectionAdapter(Action<Store> onItemClick)
        {
            this.onItemClick = onItemClick;
            clickListener = new RecyclerClickListener((v, position) => OnRowSelected(v, position), null);
        }

		/// <summary>
		/// A null list shows as empty.
		/// </summary>
		public override int ItemCount => (Stores?.Count ?? 0);

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as SamplingStoreSelectionViewHolder;
            // Each row shows only the store's name.
            viewHolder.storeNameTextView.Text = Stores[position].name;
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row view itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_samping_store_selection, parent, false);
            SamplingStoreSelectionViewHolder holder = new SamplingStoreSelectionViewHolder(itemView, clickListener);
            return holder;
        }

        private void OnRowSelected(View v, int position)
        {
            // position is the holder's AdapterPosition at click time, used to index the current
            // Stores list.
            var store = Stores[position];
            onItemClick?.Invoke(store);
        }
	}

    #endregion RecyclerView Adapter

    #region RecyclerView View Holder

    /// <summary>
    /// Holds a row's name view and forwards taps on the whole row to the shared click listener.
    /// </summary>
    public class SamplingStoreSelectionViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, View.IOnClickListener
    {
        private IClickListener clickListener;

        public TextView storeNameTextView {get;}

        public SamplingStoreSelectionViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            this.clickListener = clickListener;

            storeNameTextView = itemView.FindViewById<TextView>(Resource.Id.storeNameTextView);
            // Applies the app font to the name view once, when the holder is created.
            FontsManager.Instance.overrideFont(storeNameTextView, false);
            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is read at click time, so it reflects any moves since the row was
            // bound.
            clickListener?.onSafeClick(v, this.AdapterPosition);
        }
    }

    #endregion RecyclerView View Holder

    #endregion Recyclerview adapters
}
