/*
 * Drives the manual barcode popup: it is the button's click listener, and each click made while no
 * popup is showing optionally fetches departments and then builds an AlertDialog whose horizontal
 * RecyclerView holds a barcode page and, when department sale is allowed, a department page. The
 * tab strip scrolls the recycler between pages and slides an indicator whose width is the
 * container width divided by the page count. isShowing blocks a second popup until dismissal, and
 * didConfirm carries whether a confirm closed the dialog into onDismiss. AutoCompleteAdapter and
 * its ContainsFilter supply case-insensitive department name suggestions and map a picked name
 * back to its Department.
 */
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk.tools;
using com.mivalin.devices.api;
using Resource = Com.Mivalin.Android.Core.Sdk.Resource;
using Shared;
using Math = System.Math;

namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    /// <summary>
    /// One instance serves one button; the dialog views are rebuilt on every popup, so fields such
    /// as recycler, adapter and tabIndicator refer to the latest popup.
    /// </summary>
    public class ManualBarcodeView : Java.Lang.Object, View.IOnTouchListener, View.IOnLayoutChangeListener, View.IOnClickListener
    {
        private LinearLayout tabIndicatorContainer;
        private View tabIndicator;
        private RecyclerView recycler;
        private ManualButtonRecyclerAdapter adapter;

        private Action<SmartBarcode> onConfirm;
        private Action onShow;
        private Action<bool> onDismiss;

        private DepartmentItemAction departmentItemActions;

        private IApplicationLifecycleManager applicationLifecycleManager;

        /// <summary>
        /// Cast to Activity for inflation, dialog building and window measurement, so it must be an
        /// Activity.
        /// </summary>
        Context context;

        /// <summary>
        /// Guards OnClick against opening a second popup; it is cleared only in the dialog's
        /// dismiss listener.
        /// </summary>
        private bool isShowing = false;
        /// <summary>
        /// Set true by either confirm path just before Dismiss so the dismiss listener can report
        /// it; reset on each click and after each dismissal.
        /// </summary>
        private bool didConfirm = false;

        public ManualBarcodeView(Context context, Action onShow, Action<bool> onDismiss,
            Action<SmartBarcode> onConfirm, DepartmentItemAction departmentItemActions)
        {
            this.onShow = onShow;
            this.onDismiss = onDismiss;
            this.onConfirm = onConfirm;
            this.departmentItemActions = departmentItemActions;

            // Resolved once here; OnClick reads the current app configuration from it on every
            // click, so configuration changes apply to the next popup.
            this.applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
            
            this.context = context;
        }

        /// <summary>
        /// onShow runs before the departments request, so the caller sees the popup as starting
        /// even while departments load.
        /// </summary>
        public void OnClick(View v)
        {
            if (isShowing)
            {
                return;
            }
            isShowing = true;
            didConfirm = false;

            onShow();

            var isAdmin = SmartResolver.GetInstance<IUserLifecycleManager>().IsAdmin();
            var adminConfiguration = applicationLifecycleManager.GetAppConfiguration().adminConfiguration;
            var shouldDisplayDepartments = adminConfiguration.allowDepartmentSale;

            // Departments are offered only when all three hold: the user is admin,
            // allowDepartmentSale is set, and a department confirm callback exists. Example: a
            // non-admin user always gets a barcode-only popup without any request.
            var localDepartmentOnConfirm = departmentItemActions?.departmentOnConfirm;
            if (isAdmin && shouldDisplayDepartments && localDepartmentOnConfirm != null)
            {
                // The popup opens only when the request calls back; a failed outcome or an empty
                // SaleableDepartments list drops the department page instead of showing it empty.
                getDepartments((ActionHandlerOutcome outcome) => 
                {
                    if (outcome != ActionHandlerOutcome.Success || SmartResolver.GetInstance<IDepartmentsModelInspector>().SaleableDepartments.Count == 0)
                    {
                        localDepartmentOnConfirm = null;
                    }

                    showManualBarcodePopop(localDepartmentOnConfirm);
                });
            }
            else
            {
                localDepartmentOnConfirm = null;
                showManualBarcodePopop(localDepartmentOnConfirm);
            }
        }

        private void showManualBarcodePopop(Action<Department, double> localDepartmentOnConfirm)
        {
            Activity activity = context as Activity;
            AlertDialog builder = VersionCheck.GetBuilder(activity);

            View contentView = activity.LayoutInflater.Inflate(Resource.Layout.manual_barcode_popup_view, null);

            // Fetched per popup because setupTabIndicator and tabIndicatorAnimation read these
            // fields later, from listeners and delayed scrolls.
            tabIndicatorContainer = contentView.FindViewById<LinearLayout>(Resource.Id.tabIndicatorContainer);
            tabIndicator = contentView.FindViewById<View>(Resource.Id.tabIndicator);
       
            setupPopupUI(contentView, builder, localDepartmentOnConfirm);

            // Dismissal from any path, confirm, cancel or the back key, reports didConfirm to
            // onDismiss and then clears both flags so the next click starts fresh.
            IDialogInterfaceOnDismissListener listener = new DialogOnDismissListener(
                () =>
                {
                    isShowing = false;
                    onDismiss(didConfirm);
                    didConfirm = false;
                });
            builder.SetOnDismissListener(listener);
            // Touches outside do not close the dialog, so it closes through the page buttons or
            // the back key.
            builder.SetCanceledOnTouchOutside(false);
            builder.SetView(contentView);

            contentView.LayoutDirection = LayoutDirection.Locale;
  
            // Transparent window background lets the inflated layout's own background show
            // through.
            builder.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

            builder.Show();

            // Cleared after Show so the dialog window can receive focus and bring up the soft
            // keyboard for the page's text fields.
            builder.Window.ClearFlags(WindowManagerFlags.NotFocusable | WindowManagerFlags.AltFocusableIm);
        }

        /// <summary>
        /// Wraps both confirm callbacks so each marks didConfirm before dismissing, which the
        /// dismiss listener then reads. The department wrapper exists only when a department
        /// callback was passed; otherwise the adapter is given null, and the page count is checked
        /// below through ItemCount.
        /// </summary>
        private void setupPopupUI(View contentView, AlertDialog dialog, Action<Department, double> localDepartmentOnConfirm)
        {
            Action<Department, double> innerDepartmentOnConfirm = null;

            if (localDepartmentOnConfirm != null)
            {
                innerDepartmentOnConfirm = (Department depardment, double price) =>
                {
                    // The department action runs after Dismiss, so onDismiss(true) has already
                    // fired when the caller handles the sale.
                    didConfirm = true;
                    dialog.Dismiss();
                    localDepartmentOnConfirm(depardment, price);
                };
            }

            adapter = new ManualButtonRecyclerAdapter(
                (barcode) =>
                {
                    didConfirm = true;
                    dialog.Dismiss();
                    onConfirm?.Invoke(barcode);
                },
                () =>
                {
                    // Cancel sets didConfirm false explicitly, so onDismiss reports false.
                    didConfirm = false;
                    dialog.Dismiss();
                }, innerDepartmentOnConfirm);

            // Paired with OnTouch consuming every recycler touch, so pages change only through the
            // tab clicks.
            UnscrollableLayoutManager manager = new UnscrollableLayoutManager(context, UnscrollableLayoutManager.Horizontal, false);

            recycler = contentView.FindViewById<RecyclerView>(Resource.Id.manualBarcodeContainer);

            ImageView manualBarcodeImageView = contentView.FindViewById<ImageView>(Resource.Id.manualBarcodeImageView);
            TextView manualBarcodeTextView = contentView.FindViewById<TextView>(Resource.Id.manualBarcodeTextView);
            
            ImageView manualDepartmentImageView = contentView.FindViewById<ImageView>(Resource.Id.manualDepartmentImageView);
            TextView manualDepartmentTextView = contentView.FindViewById<TextView>(Resource.Id.manualDepartmentTextView);

            LinearLayout barcodeTab = contentView.FindViewById<LinearLayout>(Resource.Id.barcodeLayout);
            LinearLayout departmentTab = contentView.FindViewById<LinearLayout>(Resource.Id.departmentLayout);

            recycler.SetLayoutManager(manager);
            recycler.SetAdapter(adapter);

            // Without a department action only the barcode tab remains visible.
            if (localDepartmentOnConfirm == null)
            {
                departmentTab.Visibility = ViewStates.Gone;
            }

            // With one page the indicator is hidden; with more it can only be sized once the
            // container is measured, so a layout listener defers setupTabIndicator until then.
            if (adapter.ItemCount < 2)
            {
                tabIndicator.Visibility = ViewStates.Gone;
            }
            else
            {
                if (tabIndicatorContainer.MeasuredWidth > 0)
                {
                    setupTabIndicator();
                }
                else
                {
                    tabIndicatorContainer.AddOnLayoutChangeListener(this);
                }
            }
            // The barcode tab starts highlighted, matching the first page shown.
            setColors(manualBarcodeTextView, manualBarcodeImageView, true);
            setColors(manualDepartmentTextView, manualDepartmentImageView, false);
    
            barcodeTab.SetOnClickListener(new OnClickListener(() =>
            {
                // Hides the keyboard of the page now in view, then scrolls 100 ms later through
                // PostDelayed; the tab colors switch at once.
                adapter.dismissKeyboard(manager.FindFirstVisibleItemPosition());
                
                recycler.PostDelayed(() => scrollToTab(0), 100);

                setColors(manualBarcodeTextView, manualBarcodeImageView, true);
                setColors(manualDepartmentTextView, manualDepartmentImageView, false);
            }));

            departmentTab.SetOnClickListener(new OnClickListener(() =>
            {
                adapter.dismissKeyboard(manager.FindFirstVisibleItemPosition());

                recycler.PostDelayed(() => scrollToTab(1), 100);

                setColors(manualBarcodeTextView, manualBarcodeImageView, false);
                setColors(manualDepartmentTextView, manualDepartmentImageView, true);
            }));

            recycler.SetOnTouchListener(this);

            // Sizes the popup from the visible window height, after all views are wired.
            setupContainerHeight(contentView, recycler);
        }

        /// <summary>
        /// Removes itself as layout listener first so later layout passes do not resize and reset
        /// the indicator. Example: a 600 px container with two pages gives a 300 px indicator
        /// placed at page 0.
        /// </summary>
        private void setupTabIndicator()
        {
            tabIndicatorContainer.RemoveOnLayoutChangeListener(this);

            int width = tabIndicatorContainer.MeasuredWidth / adapter.ItemCount;

            tabIndicator.LayoutParameters = new LinearLayout.LayoutParams(width, ViewGroup.LayoutParams.MatchParent);

            tabIndicatorAnimation(0);
        }

        /// <summary>
        /// Chosen tabs use manualBarcodeChosenCellColor and others the disabled color; the icon is
        /// tinted with SrcAtop so its shape takes the color.
        /// </summary>
        private void setColors(TextView textView, ImageView imageView, bool chosen)
        {
            int chosenResId = chosen ? Resource.Color.manualBarcodeChosenCellColor : Resource.Color.manualBarcodeButtonColorDisabled;
            int colorInt = global::Android.Support.V4.Content.ContextCompat.GetColor(global::Android.App.Application.Context, chosenResId);
            Android.Graphics.Color color = new Android.Graphics.Color(colorInt);

            textView.SetTextColor(color);
            imageView.SetColorFilter(color, Android.Graphics.PorterDuff.Mode.SrcAtop);
        }

        /// <summary>
        /// Example: a 1000 px visible frame gives a 700 px minimum height and, if 60 dp converts to
        /// 120 px, a 580 px recycler. Only the height of the recycler's existing LayoutParams is
        /// replaced, so those params must already be set.
        /// </summary>
        private void setupContainerHeight(View view, global::Android.Support.V7.Widget.RecyclerView recycler = null)
        {
            Android.Graphics.Rect displayFrame = new Android.Graphics.Rect();
            (context as Activity).Window.DecorView.GetWindowVisibleDisplayFrame(displayFrame);

            double containerHeight = displayFrame.Height() * 0.7;
            double recyclerHeight = containerHeight - DpiToPixelConverter.Convert(60);
            
            view.SetMinimumHeight((int)containerHeight);
            
            if (recycler != null)
            {
                var LP = recycler.LayoutParameters;
                LP.Height = (int)recyclerHeight;
                recycler.LayoutParameters = LP;
            }

            // Rect wraps a Java object, so it is disposed here to release its peer without waiting
            // for collection.
            displayFrame.Dispose();
        }

        /// <summary>
        /// Execution goes through departmentItemActions; OnClick only calls this when that delegate
        /// is non-null, since the department callback comes from it.
        /// </summary>
        private void getDepartments(Action<ActionHandlerOutcome> callback)
        {
            IGetDepartmentsActionHandler actionHandler = SmartResolver.GetInstance<IGetDepartmentsActionHandler>();
            actionHandler.Initialize();
            departmentItemActions?.ExecuteActionHandlerAsync(actionHandler, true, (outcome) => callback(outcome));
        }

        /// <summary>
        /// Returning true consumes every touch on the recycler, so it cannot be swiped; pages move
        /// only through scrollToTab.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            return true;
        }

        /// <summary>
        /// Jumps to the page without smooth scrolling, then animates the indicator to match.
        /// </summary>
        private void scrollToTab(int position)
        {
            recycler?.ScrollToPosition(position);

            tabIndicatorAnimation(position);
        }

        /// <summary>
        /// Skipped until the container is measured or when there is a single page. Example: a 600
        /// px container, two pages and position 1 give a 300 px shift, negated to -300 when the
        /// localized isLtr string parses as false so the indicator moves left in right-to-left
        /// layouts.
        /// </summary>
        private void tabIndicatorAnimation(int position)
        {
            if (tabIndicatorContainer.MeasuredWidth == 0)
            {
                return;
            }

            var adapterItemCount = adapter.ItemCount;

            if (adapterItemCount < 2)
            {
                return;
            }

            int tabWidth = tabIndicatorContainer.MeasuredWidth / adapterItemCount;

            int movement = position * tabWidth;

            if (!bool.Parse(LanguageUtils.LocalizedString("isLtr")))
            {
                movement = -movement;
            }

            ObjectAnimator.OfFloat(tabIndicator, "translationX", movement).Start();
        }

        /// <summary>
        /// Registered only on tabIndicatorContainer; the first layout pass after registration sizes
        /// the indicator, and setupTabIndicator then unregisters this listener.
        /// </summary>
        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            if (v == tabIndicatorContainer)
            {
                setupTabIndicator();
            }
        }
    }

    /// <summary>
    /// Matches departments by their ToString text; the filter swaps the adapter's shown items for
    /// matching names, and getSuggestedDepartments rebuilds the Department list behind the current
    /// suggestions.
    /// </summary>
    class AutoCompleteAdapter : ArrayAdapter
    {
        private ContainsFilter filter;
        private List<string> suggestions;
        private List<Department> departments;

        public AutoCompleteAdapter(Context context, int resource, List<Department> items) : base(context, resource, items)
        {
            departments = items;

            var departmentNameList = createDepartmentNameList(items);

            filter = new ContainsFilter(this, new List<string>(departmentNameList));
        }

        public override Filter Filter
        {
            get
            {
                return filter;
            }
        }

        /// <summary>
        /// Walks departments in their original order, which is also the order the filter scanned
        /// names in, so index n of the result lines up with the nth shown suggestion. Before any
        /// filtering, suggestions is empty and so is the result.
        /// </summary>
        public List<Department> getSuggestedDepartments()
        {
            List<Department> suggestedDepartments = new List<Department>();

            foreach (Department department in departments)
            {
                if (suggestions.Contains(department.ToString()))
                {
                    suggestedDepartments.Add(department);
                }
            }

            return suggestedDepartments;
        }

        /// <summary>
        /// Null input yields an empty list; a null ToString becomes an empty string so the filter's
        /// ToLower calls have a string to work on.
        /// </summary>
        private List<string> createDepartmentNameList(List<Department> list)
        {
            var nameList = new List<string>();

            if (list == null)
            {
                return nameList;
            }

            foreach (Department department in list)
            {
                nameList.Add(department.ToString() ?? "");
            }

            return nameList;
        }

        /// <summary>
        /// Case-insensitive contains filter; each pass builds a new list that becomes the adapter's
        /// suggestions and is returned.
        /// </summary>
        class ContainsFilter : Filter
        {
            List<string> tempItems;
            AutoCompleteAdapter adapter;

            public ContainsFilter(AutoCompleteAdapter adapter, List<string> tempItems)
            {
                this.adapter = adapter;
                this.adapter.suggestions = new List<string>();
                this.tempItems = tempItems;
            }

            /// <summary>
            /// Suggestions are plain strings, so the picked result is returned as the Java string
            /// that fills the text field.
            /// </summary>
            public override Java.Lang.ICharSequence ConvertResultToStringFormatted(Java.Lang.Object resultValue)
            {
                return resultValue as Java.Lang.String;
            }

            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                // Starts from an empty list, so a null constraint leaves no suggestions and an
                // empty result.
                var matches = new List<string>();
                FilterResults filterResults = new FilterResults();
                
                if (constraint == null)
                {
                    adapter.suggestions = matches;
                    return filterResults;
                }

                // Matching is case-insensitive and anywhere in the name, not only a prefix: typing
                // "mea" matches both "Meat" and "Seafood Meals".
                var constraintString = constraint.ToString().ToLower();

                foreach (string item in tempItems)
                {
                    if (item.ToLower().Contains(constraintString))
                    {
                        matches.Add(item);
                    }
                }

                adapter.suggestions = matches;

                // Wrapped so the managed list can travel through the Java FilterResults.Values
                // slot and be unwrapped in PublishResults.
                filterResults.Values = new JavaObjectWrapper<List<string>> { Obj = matches };
                
                filterResults.Count = matches.Count;

                return filterResults;
            }

            /// <summary>
            /// Replaces the adapter's items only when at least one name matched; with zero matches
            /// the previously shown items stay.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                if (results == null || results.Values == null)
                {
                    return;
                }

                List<string> filteredList = (results.Values as JavaObjectWrapper<List<string>>).Obj;

                if (results != null && results.Count > 0)
                {
                    adapter.Clear();

                    foreach (string item in filteredList)
                    {
                        adapter.Add(item);
                    }

                    adapter.NotifyDataSetChanged();
                }
            }
        }
    }
}
