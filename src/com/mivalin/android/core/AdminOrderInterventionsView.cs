/*
 * Shows intervention results as a horizontal, page-snapping list inside a fragment and sets the
 * outer margins of its pages. Results arrive through the interventionResults property, pass
 * through the view model's GetInterventionResults and go to an InterventionsHorizontalAdapter.
 * When no adapter exists yet, the list is only stored and is applied once the view is built. The
 * adapter lives from view creation until detach. Removal requests from the adapter go through
 * removeItems to the view model, and its completion reloads the list.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Shared;
using Android.App;
using Android.Content;
using Android.Graphics;
using com.mivalin.android.core.sdk;
using Android.Util;

namespace com.mivalin.android.core
{
    public class AdminOrderInterventionsView : Fragment
    {

        public AdminOrderInterventionsViewModel viewModel;
        public RecyclerView recycler;
        InterventionsHorizontalAdapter adapter;

        List<AbstractInterventionResult> _interventionResults;
        public List<AbstractInterventionResult> interventionResults { 
            get {
                return _interventionResults;
            }
            set {
                _interventionResults = value;

                if (adapter == null)
                    return;
                
                adapter.SetupData(viewModel.GetInterventionResults(value));
                adapter.NotifyDataSetChanged();
            } 
        }

        public AdminOrderInterventionsView()
        {
            // The view model is created and started in the constructor, before OnCreate calls
            // OnViewCreate on it.
            viewModel = new AdminOrderInterventionsViewModel();
            viewModel.Start();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            viewModel.OnViewCreate();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Redraws the rows with the adapter's current data when the screen returns. The null
            // checks cover a resume before any view exists or after detach.
            if (recycler?.GetAdapter() != null)
            {
                recycler.GetAdapter().NotifyDataSetChanged();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.fragment_admin_order_interventions, container, false);

            setupHorizontalRecycler(container, rootView);

            return rootView;
        }

        void setupHorizontalRecycler(ViewGroup container, View rootView)
        {
            var layoutManager = new LinearLayoutManager(container.Context, LinearLayoutManager.Horizontal, false);
            recycler = rootView.FindViewById<RecyclerView>(Resource.Id.adminOrderIntverventionsRV);

            // An adapter kept from an earlier view while still attached is reused. Approvals go to
            // ExecuteApproveIntervention and removals to removeItems, and the enabled flag is read
            // only here.
            if (adapter == null)
            {
                adapter = new InterventionsHorizontalAdapter(viewModel.ExecuteApproveIntervention, removeItems, viewModel.isInterventionEnabled());
                adapter.SetupData(viewModel.GetInterventionResults(_interventionResults));
            }

            var _snapHelper = new PagerSnapHelper();

            recycler.SetLayoutManager(layoutManager);
            recycler.SetAdapter(adapter);
            _snapHelper.AttachToRecyclerView(recycler);

            // Each page takes 90% of the screen width, and the rest is split into two equal outer
            // margins. On a 1080 px wide screen, width is 972 and padding is 54 px.
            var displayMetrics = Android.Content.Res.Resources.System.DisplayMetrics;
            var width = (int)(displayMetrics.WidthPixels * .9);
            var padding = (displayMetrics.WidthPixels - width) / 2;

            global::Android.Content.Context _context;

            // Below Android M the decoration gets the application context; from M on it gets the
            // fragment's context.
            if (VersionCheck.IsVersionSdkBelow(BuildVersionCodes.M))
            {
                _context = global::Android.App.Application.Context;
            }
            else {
                _context = Context;
            }

            var decoration = new InterventionDivider(_context, LinearLayout.Horizontal, padding);
            recycler.AddItemDecoration(decoration);

        }

        public override void OnDetach()
        {
            base.OnDetach();

            // With these cleared, the property setter and the removal callback skip UI work until
            // a new view is created.
            adapter = null;
            recycler = null;
        }

        void removeItems(List<ScannedItem> items, Action callback)
        {
            // The wrapper runs the caller's callback first. It then reloads the results with a
            // null argument and passes them to the adapter as they are, without a second
            // conversion.
            Action _callback = new Action(() =>
            {
                callback();

                _interventionResults = viewModel.GetInterventionResults(null);
                // Runs after the removal completes; a detach in between leaves adapter null here,
                // so only the stored list is updated.
                if (adapter == null)
                    return;

                adapter.SetupData(_interventionResults);
                adapter.NotifyDataSetChanged();
            });

            viewModel.remove(items, _callback);
        }
         
    }

    /// <summary>
    /// Item decoration that gives the first and last pages an outer margin so each page can sit
    /// centered, with the sides mirrored for right-to-left text.
    /// </summary>
    class InterventionDivider : DividerItemDecoration{

        int padding = 60;

        public InterventionDivider(Context context, int orientation, int padding) : base(context, orientation)
        {
            this.padding = padding;
        }

        /// <summary>
        /// Does not call the base implementation, so these offsets replace the divider's own. The
        /// direction comes from the localized isLtr string, which Boolean.Parse requires to read
        /// true or false. With padding 54 in left-to-right, the first item gets 54 on its left, the
        /// last gets 54 on its right, a lone item gets 54 on both sides and middle items get none.
        /// </summary>
        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int itemPosition = parent.GetChildAdapterPosition(view);

            var isLtr = Boolean.Parse(LanguageUtils.LocalizedString("isLtr"));

            // If the only child.
            if (parent.GetAdapter().ItemCount == 1)
            {
                outRect.Right = padding;
                outRect.Left = padding;
            }
            // If the first item
            else if (itemPosition == 0)
            {
                outRect.Right = isLtr ? 0 : padding;
                outRect.Left = isLtr ? padding : 0;
            }
            // If the last item
            else if (itemPosition == (parent.GetAdapter().ItemCount - 1))
            {
                outRect.Right = isLtr ? padding : 0;
                outRect.Left = isLtr ? 0 : padding;
            }
            // Not first or last item.
            else
            {
                outRect.Left = 0;
                outRect.Right = 0;
            }
        }
    }

}
