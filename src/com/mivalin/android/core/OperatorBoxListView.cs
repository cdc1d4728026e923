/*
 * Lists the weighing boxes by rebuilding a LinearLayout of inflated rows each time the bound Boxes
 * value changes. Each row shows the description, an online/offline label and the scale's last
 * weight. A click on a row passes its position to ViewModel.OnRowClicked. Refresh calls
 * ViewModel.load, which can produce a new list through the binding.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    /// <summary>
    /// The store's weighing boxes ("waves"), one row each with its state and last weight; a row
    /// opens the box.
    /// </summary>
    [Activity(Label = "OperatorBoxListView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OperatorBoxListView : MenuableActivity<OperatorBoxListViewModel>
    {
        LinearLayout boxesLayout;
        List<SmartBox> boxes;

        public List<SmartBox> Boxes
        {
            get { return boxes; }
            // Every assignment rebuilds all rows from scratch; rows are never updated in place.
            set
            {
                boxes = value;
                boxesLayout.RemoveAllViews();
                // A null list leaves the layout empty, because the count falls back to 0.
                for (int i = 0; i < (value?.Count ?? 0); i++)
                {
                    var box = value[i];
                    // Copied per iteration so each row's click passes its own index; for example,
                    // the third row passes 2.
                    var position = i;
                    var row = LayoutInflater.Inflate(Resource.Layout.operator_box_row, boxesLayout, false);
                    row.FindViewById<TextView>(Resource.Id.boxDescriptionTextView).Text = box.description;
                    row.FindViewById<TextView>(Resource.Id.boxOnlineTextView).Text = box.online ? "online" : "offline";
                    // A box without a scale gets an empty weight text instead of a number.
                    row.FindViewById<TextView>(Resource.Id.boxWeightTextView).Text = box.scale?.lastWeight.ToString() ?? "";
                    row.SetOnClickListener(new OnClickListener(() => ViewModel.OnRowClicked(position)));
                    boxesLayout.AddView(row);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            // Must be found before the binding below, because applying the binding can set Boxes,
            // and that setter writes to boxesLayout.
            boxesLayout = FindViewById<LinearLayout>(Resource.Id.boxesLayout);
            this.CreateBinding(this).For(v => v.Boxes).To((OperatorBoxListViewModel vm) => vm.boxesModelInspector.Boxes).Apply();
            safeClickImposer.Impose(FindViewById(Resource.Id.refreshButton), ViewModel.load);
            overrideFonts(false, null);
        }

        protected override void setNavBar()
        {
            base.setNavBar();
            setBackNavBar();
        }

        protected override bool CanShowAdminLogin()
        {
            // Admin login is never offered from this screen.
            return false;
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
            return Resource.Layout.view_operator_box_list;
        }
    }
}
