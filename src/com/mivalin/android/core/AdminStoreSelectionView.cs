/*
 * Shows a searchable list of store activities and hands the chosen one to the view model. OnCreate
 * builds the nav bar, which also finds the search field. It then binds the view model's filtered
 * list to the recycler adapter, wires pull-to-refresh, and restores any saved search term by
 * opening or closing the search header. showSearch and hideSearch cross-fade the normal and search
 * headers and attach or detach the text handler, which pushes each edit into
 * ViewModel.SearchString. A tap's position indexes the same filtered list the adapter is bound to,
 * so the two stay in step.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using MvvmCross.Binding.BindingContext;
using Shared;
using com.mivalin.android.devices;
using Java.Lang;
using com.mivalin.android.core.sdk;
using System.Threading.Tasks;
using Android.Widget;
using Android.Views;
using System;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Text;

namespace com.mivalin.android.core
{
    [Activity(Label = "StorePickerView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminStoreSelectionView : MenuableActivity<AdminStoreSelectionViewModel>
    {
        RelativeLayout normalHeader;
        LinearLayout searchHeader;
        EditText searchEditText;

        AdminStoreSelectionRecyclerView recyclerView;
        AdminStoreSelectionRecyclerAdapter adapter;

        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            setNavBar();

            base.overrideFonts(false, null);
            base.overrideFonts(true, FindViewById(Resource.Id.clearSearchButton));

            recyclerView = FindViewById<AdminStoreSelectionRecyclerView>(Resource.Id.storeSelectionRecyclerView);
            // The tapped position is looked up in FilteredStoreActivities, the same list bound to
            // the adapter's StoreActivities below, so a position matches the row shown on screen.
            adapter = new AdminStoreSelectionRecyclerAdapter(this, (position) => {
                var storeActivity = ViewModel.storeActivityModelInspector.FilteredStoreActivities[position];
                ViewModel.storeSelected(storeActivity);
            });
            recyclerView.SetAdapter(adapter);

            var set = this.CreateBinding(adapter);

            set.For(a => a.StoreActivities)
                .To<AdminStoreSelectionViewModel>(vm => vm.storeActivityModelInspector.FilteredStoreActivities)
            .Apply();

            normalHeader = FindViewById<RelativeLayout>(Resource.Id.normalNavBarLayout);
            searchHeader = FindViewById<LinearLayout>(Resource.Id.searchNavBarLayout);
            searchHeader.Alpha = 0;
            searchHeader.Visibility = ViewStates.Gone;

            var pullToRefresh = FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Resource.Id.pullToRefresh);
            // The refresh handler polls IsLoading every 250 ms on a worker thread rather than the
            // UI thread. Once loading ends, it stops the spinner back on the UI thread.
            pullToRefresh.SetOnRefreshListener(new PullToRefreshListener(async () =>
            {
                ViewModel.Refresh();
                await Task.Run(() =>
                {
                    while (ViewModel.IsLoading)
                    {
                        System.Threading.Thread.Sleep(250);
                    }
                    RunOnUiThread(()=> { pullToRefresh.Refreshing = false;  });
                });
                
            }));

            // setNavBar must already have run, because it is what assigns searchEditText. The term
            // is set before showSearch subscribes the text handler, so restoring it does not write
            // back to the view model.
            var searchTerm = ViewModel.GetSearchTerm();
            searchEditText.Text = searchTerm;
            if (!string.IsNullOrEmpty(searchTerm))
            {
                showSearch();
            }
            else
            {
                hideSearch();
            }
        }

        protected override void setNavBar()
        {
            base.setNavBar();

            var searchView = FindViewById<ImageView>(Resource.Id.searchImageView);

            safeClickImposer.Impose(searchView, () => { showSearch(); });

            var separatorMenu = FindViewById<View>(Resource.Id.separatorMenu);
            var separatorBack = FindViewById<View>(Resource.Id.separatorBack);

            separatorMenu.Visibility = topNavBarView.GetMenuSeparatorViewStates();
            separatorBack.Visibility = topNavBarView.GetBackSeparatorViewStates();

            searchEditText = FindViewById<EditText>(Resource.Id.searchTextEdit);
            searchEditText.Hint = LanguageUtils.LocalizedString("storeSelectionSearchHint");
        }

        /// <summary>
        /// Both headers are visible during the 200 ms cross-fade. A worker waits 220 ms (200 ×
        /// 1.1), just past the fade, then sets the normal header to Gone on the UI thread.
        /// </summary>
        private void showSearch()
        {
            int duration = 200;

            Task.Run(() => {
                System.Threading.Thread.Sleep((int)(duration * 1.1));
                RunOnUiThread(() =>
                {
                    normalHeader.Visibility = ViewStates.Gone;
                    searchHeader.Visibility = ViewStates.Visible;
                });
            });

            // The search header is made visible before its fade starts, since a view that is Gone
            // is not drawn and its alpha animation would not show.
            searchHeader.Visibility = ViewStates.Visible;

            normalHeader.Animate().Alpha(0).SetDuration(duration).Start();
            searchHeader.Animate().Alpha(1).SetDuration(duration).Start();


            var cancelButton = FindViewById<TextView>(Resource.Id.cancelButton);

            safeClickImposer.Impose(cancelButton, () =>
            {
                hideSearch();
            });
            // Removing the handler before adding it keeps at most one subscription when search is
            // opened more than once.
            searchEditText.TextChanged -= search;
            searchEditText.TextChanged += search;

            var clearButton = FindViewById<Button>(Resource.Id.clearSearchButton);

            safeClickImposer.Impose(clearButton, () =>
            {
                searchEditText.Text = "";
            });

            // The clear button starts hidden; search shows it as soon as the field holds text.
            clearButton.Visibility = ViewStates.Gone;

            searchEditText.RequestFocus();

            var imm = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            imm.ShowSoftInput(searchEditText, ShowFlags.Implicit);
        }

        /// <summary>
        /// Mirrors showSearch: the normal header fades in at once, and the search header is set to
        /// Gone 220 ms later, after its fade to 0.
        /// </summary>
        private void hideSearch()
        {
            int duration = 200;
            
            Task.Run(() => {
                System.Threading.Thread.Sleep((int)(duration * 1.1));
                RunOnUiThread(() =>
                {
                    searchHeader.Visibility = ViewStates.Gone;
                    normalHeader.Visibility = ViewStates.Visible;
                });
            });

            normalHeader.Visibility = ViewStates.Visible;

            normalHeader.Animate().Alpha(1).SetDuration(duration).Start();
            searchHeader.Animate().Alpha(0).SetDuration(duration).Start();

            // The text is cleared while search is still subscribed, so search runs once with empty
            // text. That resets ViewModel.SearchString and hides the clear button before the
            // handler is removed.
            searchEditText.Text = "";
            searchEditText.TextChanged -= search;

            var imm = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            // Closes the keyboard through the focused view's window, then drops focus from that
            // view.
            imm.HideSoftInputFromWindow(CurrentFocus?.WindowToken, 0);
            CurrentFocus?.ClearFocus();
        }

        void search(object sender, TextChangedEventArgs e)
        {
            var text = e.Text.ToString();

            var clearButton = FindViewById<Button>(Resource.Id.clearSearchButton);
            // Visible only while there is at least one character.
            clearButton.Visibility = text.Length > 0 ? ViewStates.Visible : ViewStates.Gone;

            ViewModel.SearchString = e.Text.ToString();

        }

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        /// <summary>
        /// Returns without navigating when backPressed is already set or onInterceptBackNavigation
        /// returns false. Otherwise it sets backPressed, so a repeated press returns early instead
        /// of calling GoBack again.
        /// </summary>
        public override void OnBackPressed()
        {
            if (backPressed || !onInterceptBackNavigation())
            {
                return;
            }
            backPressed = true;

            ViewModel.GoBack();
        }

        protected override void OnPause()
        {
            base.OnPause();
            System.GC.Collect();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_admin_store_selection;
        }
    }
}
