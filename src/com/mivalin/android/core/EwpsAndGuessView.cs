using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Checkout failed with guesses: the items and departments the cart may be missing (add or
    /// remove each from its row), the totals, checkout again, retry or back to scanning.
    /// </summary>
    [Activity(Label = "EwpsAndGuessView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EwpsAndGuessView : MenuableActivity<EwpsAndGuessViewModel>
    {
        GuessedItemsRecyclerAdapter adapter;

        /// <summary>
        /// The view model raises the row that changed; the list is drawn again.
        /// </summary>
        public int ReloadIndex
        {
            get { return ViewModel.ReloadIndex; }
            set { adapter?.NotifyDataSetChanged(); }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();

            var recyclerView = FindViewById<RecyclerView>(Resource.Id.guessedItemsRecyclerView);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
            // The adapter binds itself to the guessed items and categories of this view's model.
            adapter = new GuessedItemsRecyclerAdapter(this);
            recyclerView.SetAdapter(adapter);

            this.CreateBinding(this).For(v => v.ReloadIndex).To((EwpsAndGuessViewModel vm) => vm.ReloadIndex).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.priceTextView)).For(tv => tv.Text).To((EwpsAndGuessViewModel vm) => vm.Price).Apply();
            this.CreateBinding(FindViewById<TextView>(Resource.Id.totalItemsTextView)).For(tv => tv.Text).To((EwpsAndGuessViewModel vm) => vm.TotalItems).Apply();
            safeClickImposer.Impose(FindViewById(Resource.Id.checkoutButton), () => ViewModel.GoCheckout.Execute(null));
            safeClickImposer.Impose(FindViewById(Resource.Id.retryButton), ViewModel.Retry);
            safeClickImposer.Impose(FindViewById(Resource.Id.refreshButton), () => ViewModel.RefreshOrder(null));
            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            SmartResolver.GetInstance<IEwpsViewTopNavBar>()?.InitializeBackButton(Window.DecorView);
            setBackNavBar();
        }

        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation()) return;
            backPressed = true;
            ViewModel.GoBack();
            Finish();
        }

        protected override void OnDestroy()
        {
            this.ClearAllBindings();
            base.OnDestroy();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_ewps_and_guess;
        }
    }
}
