/*
 * Shows one card per intervention result in a horizontal RecyclerView. Each card has a header with
 * a title, a text and either one done button or yes/no buttons, and below it an inner list of the
 * result's scanned items. Binding picks a setup method by the result's runtime type, and each
 * setup method looks up its texts by the result's message plus suffixes such as _Title and _Text.
 * A click hands the result to the owner's interventionConfirm or removeItemsAction callback. The
 * card switches to its done state when the owner runs the completion action it receives, or at
 * bind time if the result is already approved; that completion action also scrolls to the next
 * unapproved card after one second.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Support.V7.Widget;
using Android.Widget;
using Shared;
using Android.Views;
using Android.Util;
using Android.Content.Res;
using Shared.MivaLin.Model;
using Android.Content;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class InterventionsHorizontalAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Weak, so the adapter does not keep the attached RecyclerView alive. goToNextCell gives
        /// up if the view is gone or was never attached.
        /// </summary>
        private WeakReference<RecyclerView> weakRecyclerView;
        /// <summary>
        /// SetupData swaps this whole list without notifying the RecyclerView.
        /// </summary>
        private List<AbstractInterventionResult> items = new List<AbstractInterventionResult>();
        /// <summary>
        /// Called with the result and a completion action. The card shows its done state only when
        /// that action runs.
        /// </summary>
        private readonly Action<AbstractInterventionResult, Action> interventionConfirm;
        /// <summary>
        /// Called with the card's scanned items and a completion action, when items must be removed
        /// before or instead of approval.
        /// </summary>
        private readonly Action<List<ScannedItem>, Action> removeItemsAction;
        private readonly bool isInterventionEnabled;

        [Preserve(AllMembers = true)]
        public InterventionsHorizontalAdapter(Action<AbstractInterventionResult, Action> interventionConfirm, Action<List<ScannedItem>, Action> removeItemsAction, bool isInterventionEnabled)
        {
            this.interventionConfirm = interventionConfirm;
            this.removeItemsAction = removeItemsAction;
            this.isInterventionEnabled = isInterventionEnabled;
        }

        [Preserve(AllMembers = true)]
        public void SetupData(List<AbstractInterventionResult> items)
        {
            this.items = items;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View vCell = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adminOrderInterventionRVCell, parent, false);
            // isSingle is fixed when the holder is created. With exactly one result the card keeps
            // its width from the layout file; otherwise setupRecyclerParams sets the width to 90%
            // of the screen. Because holders are recycled, a holder keeps whichever width it was
            // given at creation.
            return new InterventionRVViewHolder(vCell, interventionConfirm, removeItemsAction, isInterventionEnabled, items.Count == 1);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            InterventionRVViewHolder viewHolder = holder as InterventionRVViewHolder;
            
            // Each bind makes a new inner adapter that wraps the result's own scannedItems list.
            var adapter = new InterventionItemAdapter(items[position].scannedItems);
            // Captures this bind's position. The setup methods run this action only after the
            // result has been approved.
            var goToNextCellAction = new Action(() =>
            {
                goToNextCell(position);
            });
            
            viewHolder.setRecyclerAdapter(adapter);
            // The type tests run in order and the first match wins. Risky and scanning-error
            // results, notifications other than itemWeightMissing, and any unmatched type all get
            // the plain single-button layout.
            if (items[position] is RiskyItemApprovalInterventionResult || items[position] is ScanningErrorsInterventionResult)
            {
                viewHolder.setupRiskyItemIntervention(items[position], goToNextCellAction);
            }                
            else if (items[position] is PackageInterventionResult)
            {
                viewHolder.setupPackageIntervention(items[position], goToNextCellAction);
            }
            else if (items[position] is AgeRestrictionApprovalInterventionResult || items[position] is OperatorApprovalInterventionResult)
            {
                viewHolder.setupAgeRestrictedIntervention(items[position], goToNextCellAction);
            }
            else if (items[position] is SecurityTagRemovalInterventionResult)
            {
                viewHolder.setupTaggedIntervention(items[position], goToNextCellAction);
            }
            else if (items[position] is CustomerNotFoundInterventionResult)
            {
                viewHolder.setupCustomerNotFoundIntervention(items[position], goToNextCellAction);
            }
            else if (items[position] is ItemNotFoundInterventionResult || items[position] is ItemUnknownErrorInterventionResult)
            {
                // To have same unknown item intervention
                viewHolder.setupItemIntervention(items[position], goToNextCellAction);
            }
            else if (items[position] is ProblematicItemsInterventionResult)
            {
                viewHolder.setupProblemItemIntervention(items[position], goToNextCellAction);
            }
            else if (items[position] is NotificationInterventionResult)
            {
                // Of the notification results, only "itemWeightMissing" gets its own layout; any
                // other message gets the plain one-button layout.
                if (items[position].message == "itemWeightMissing")
                {
                    viewHolder.setupWeightItemIntervention(items[position], goToNextCellAction);
                }
                else
                {
                    viewHolder.setupRiskyItemIntervention(items[position], goToNextCellAction);
                }
            }
            else if (items[position] is ItemExpiredInterventionResult)
            {
                viewHolder.setupItemExpiredIntervention(items[position], goToNextCellAction);
            }
            else if (items[position] is TrackedShopperInterventionResult)
            {
                viewHolder.setupTrackedIntervention(items[position], goToNextCellAction);
            }
            else
            {
                viewHolder.setupRiskyItemIntervention(items[position], goToNextCellAction);
            }
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
            this.weakRecyclerView = new WeakReference<RecyclerView>(recyclerView);
        }

        private void goToNextCell(int currentPosition)
        {
            var nextPosition = currentPosition + 1;
            // Stops at the last card: with 3 cards and currentPosition 2, nextPosition is 3, which
            // equals ItemCount. It also stops if the adapter was never attached.
            if (weakRecyclerView == null || nextPosition >= ItemCount) return;
            var intervention = items[nextPosition];
            // There is no scroll when the next card is already approved.
            if (intervention.approved) return;
            weakRecyclerView.TryGetTarget(out var recyclerView);
            if (recyclerView == null) return;

            // Waits one second off the UI thread, then scrolls on the UI thread through the
            // RecyclerView's context, cast to Activity.
            Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith(t =>
            {
                if (t.IsCanceled) return;
                (recyclerView.Context as Activity).RunOnUiThread(() =>
                    {
                        recyclerView.SmoothScrollToPosition(nextPosition);
                    });
            });
        }

        /// <summary>
        /// Holds one card's views and the owner's callbacks. Since holders are recycled across
        /// results, each setup method resets the button visibility, texts and overlay before it
        /// applies the new result's state.
        /// </summary>
        private class InterventionRVViewHolder : RecyclerView.ViewHolder
        {

            private readonly Action<AbstractInterventionResult, Action> interventionConfirm;
            private readonly Action<List<ScannedItem>, Action> removeItemsAction;
            private readonly bool isInterventionEnabled;

            /// <summary>
            /// The inner list of scanned items; its adapter is replaced on every bind.
            /// </summary>
            private RecyclerView recycler;
            private RelativeLayout backView;
            /// <summary>
            /// The same list object as the inner adapter's items. This is what removeItemsAction
            /// receives.
            /// </summary>
            private List<ScannedItem> items;

            private View overlay;
            private TextView topCellTitle, topCellText;
            private Button topDoneButton;
            private LinearLayout ageButtonLayout;
            private Button topYesButton, topNoButton;

            public InterventionRVViewHolder(View itemView, Action<AbstractInterventionResult, Action> interventionConfirm, Action<List<ScannedItem>, Action> removeItemsAction, bool isInterventionEnabled, bool isSingle = false) : base(itemView)
            {
                this.interventionConfirm = interventionConfirm;
                this.removeItemsAction = removeItemsAction;
                this.isInterventionEnabled = isInterventionEnabled;

                backView = itemView.FindViewById<RelativeLayout>(Resource.Id.adminInterventionBackground);
                recycler = itemView.FindViewById<RecyclerView>(Resource.Id.adminInterventionItemsRV);
                var layoutManager = new LinearLayoutManager(itemView.Context);
                recycler.SetLayoutManager(layoutManager);

                topCellTitle = itemView.FindViewById<TextView>(Resource.Id.interventionTopTitle);
                topCellText = itemView.FindViewById<TextView>(Resource.Id.interventionTopText);
                ageButtonLayout = itemView.FindViewById<LinearLayout>(Resource.Id.intervention_age_buttons);
                topDoneButton = itemView.FindViewById<Button>(Resource.Id.interventionTopButton);
                topYesButton = itemView.FindViewById<Button>(Resource.Id.intervention_age_yesBT);
                topNoButton = itemView.FindViewById<Button>(Resource.Id.intervention_age_noBT);
                overlay = itemView.FindViewById<View>(Resource.Id.intervention_overlay);

                // Grays the card at creation; resetDoneState applies the same gray again on every
                // bind.
                if (!isInterventionEnabled)
                {
                    setupGrayedOutOverlay();
                }

                if (isSingle) return;

                setupRecyclerParams(itemView);
            }

            private void setupRecyclerParams(View v)
            {
                var metrics = Resources.System.DisplayMetrics;
                // Uses the system display width, so a 1080 px wide screen gives a 972 px wide card
                // background.
                int width = (int)(metrics.WidthPixels * 0.9);
                backView.LayoutParameters = new RelativeLayout.LayoutParams(width, ViewGroup.LayoutParams.MatchParent);
            }

            public void setRecyclerAdapter(InterventionItemAdapter adapter)
            {
                recycler.SetAdapter(adapter);
                this.items = adapter.items;
            }
            
            public void setupAgeRestrictedIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                // Age approvals take the age field and operator approvals take the arguments
                // string. Replace removes ".0", so 18.0 shows as 18.
                var isApprovalIntervention = intervention is AgeRestrictionApprovalInterventionResult;
                var ageString = isApprovalIntervention ?
                    (intervention as AgeRestrictionApprovalInterventionResult).age.ToString().Replace(".0", "") :
                    intervention.arguments.Replace(".0", "");

                // An age of 0 falls back to the arguments string.
                if(isApprovalIntervention && ageString == "0")
                {
                    ageString = intervention.arguments.Replace(".0", "");
                }

                // In the localized _Title text, {0} becomes the age and every semicolon is
                // removed.
                var topCellTitleString = LanguageUtils.LocalizedString(intervention.message + "_Title").Replace("{0}", ageString).Replace(";", "");

                ageButtonLayout.Visibility = ViewStates.Visible;
                topDoneButton.Visibility = ViewStates.Invisible;
                topYesButton.Text = LanguageUtils.LocalizedString("yes").ToUpper();
                topNoButton.Text = LanguageUtils.LocalizedString("no").ToUpper();

                topCellTitle.Text = topCellTitleString;
                topCellText.Text = LanguageUtils.LocalizedString(intervention.message + "_Text");

                recycler.Visibility = ViewStates.Gone;

                // Clears any done or grayed state left from an earlier bind before this result's
                // state is set.
                resetDoneState();

                // An approved result goes straight to the done state with both answer buttons
                // disabled, and the method returns before setting listeners.
                if (intervention.approved)
                {
                    operatorApprovalInterventionApprovedCallback();
                    return;
                }

                setAgeRestrictionButtonsOnclick(intervention, interventionApproved);
            }

            public void setupTaggedIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved);
            }

            public void setupCustomerNotFoundIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, false);
            }

            public void setupItemIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, true, true);
            }

            public void setupProblemItemIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, true, false, true);
            }

            public void setupWeightItemIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, true, false, true);
            }

            public void setupItemExpiredIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, true, true);
            }

            public void setupPackageIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved);
            }

            public void setupTrackedIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved, false);
                topDoneButton.Text = LanguageUtils.LocalizedString("approve");
            }

            public void setupRiskyItemIntervention(AbstractInterventionResult intervention, Action interventionApproved)
            {
                setupSingleButtonIntervention(intervention, interventionApproved);
            }

            /// <summary>
            /// Shared by most setup methods. isRecyclerVisible shows the item list,
            /// shouldRemoveItems runs removeItemsAction before the confirmation, and okBtn switches
            /// the button label key from interventionDoneButton to okBtn.
            /// </summary>
            private void setupSingleButtonIntervention(AbstractInterventionResult intervention, Action interventionApproved, bool isRecyclerVisible = true, bool shouldRemoveItems = false, bool okBtn = false)
            {
                topDoneButton.Visibility = ViewStates.Visible;
                ageButtonLayout.Visibility = ViewStates.Invisible;
                topDoneButton.Text = LanguageUtils.LocalizedString(okBtn ? "okBtn" : "interventionDoneButton").ToUpper();
                var topCellTitle = intervention.message + "_Title";
                var topCellText = intervention.message + "_Text";

                var titleString = LanguageUtils.LocalizedString(topCellTitle);
                var textString = LanguageUtils.LocalizedString(topCellText);

                // When the lookup gives back the key unchanged, the text is treated as absent and
                // left empty instead of showing the raw key.
                if (LanguageUtils.LocalizedString(topCellText) == topCellText)
                {
                    textString = "";
                }

                // A {cartType} placeholder makes the cart types configuration supply the whole
                // text for the current order, looked up by the _Text key.
                if (textString.Contains("{cartType}"))
                {
                    var cartConfig = SmartResolver.GetInstance<ICartTypesConfiguration>();
                    var lifeCycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
                    textString = cartConfig.GetScanInstructionText(lifeCycleManager.GetSmartOrder(), topCellText);
                }

                this.topCellTitle.Text = titleString;
                this.topCellText.Text = textString;
                recycler.Visibility = isRecyclerVisible ? ViewStates.Visible : ViewStates.Gone;

                resetDoneState();
                
                if (intervention.approved)
                {
                    InterventionApproveCallback();
                    return;
                }
                
                // Shows the done state first, then runs the adapter's scroll-to-next action.
                Action callback = () =>
                {
                    InterventionApproveCallback();
                    interventionApproved();
                };
                
                // With interventions disabled the listener is null, which clears any listener left
                // from an earlier bind, so the button does nothing.
                var listener = isInterventionEnabled ? new OnClickListener(() =>
                {
                    Action executeInterventionApprove = () => executeApproveIntervention(intervention, callback);
                    // Removal runs first, and confirmation runs only if removeItemsAction invokes
                    // its completion. If removeItemsAction is null, neither runs.
                    if (shouldRemoveItems)
                    {
                        executeRemoveItemsApproveIntervention(executeInterventionApprove);
                    }
                    else
                    {
                        executeInterventionApprove();
                    }
                }) : null;
                
                topDoneButton.SetOnClickListener(listener);
            }

            /// <summary>
            /// Yes confirms the result. No switches the card to the _Title2 and _Text2 texts,
            /// reveals the item list and turns the single button into one that removes the items.
            /// </summary>
            public void setAgeRestrictionButtonsOnclick(AbstractInterventionResult intervention, Action interventionApproved)
            {
                var positiveListener = isInterventionEnabled ? new OnClickListener(() =>
                {
                    executeApproveIntervention(intervention, () =>
                         {
                             operatorApprovalInterventionApprovedCallback();
                             interventionApproved();
                         });
                }) : null;
                
                var negativeListener = isInterventionEnabled ? new OnClickListener(() =>
                {
                    revealView(recycler);
                    
                    // This label is not uppercased, unlike the one set in
                    // setupSingleButtonIntervention.
                    topDoneButton.Text = LanguageUtils.LocalizedString("interventionDoneButton");
                    topCellTitle.Text = LanguageUtils.LocalizedString(intervention.message + "_Title2");
                    topCellText.Text = LanguageUtils.LocalizedString(intervention.message + "_Text2");
                    topDoneButton.Visibility = ViewStates.Visible;
                    ageButtonLayout.Visibility = ViewStates.Invisible;

                    // After No, the done state follows removeItemsAction's completion;
                    // interventionConfirm is never called on this path.
                    topDoneButton.SetOnClickListener(new OnClickListener(() =>
                    {
                        operatorApprovalInterventionDenyDoneButtonClicked(interventionApproved);
                    }));
                }) : null;
                
                topYesButton.SetOnClickListener(positiveListener);
                topNoButton.SetOnClickListener(negativeListener);
            }
            
            private void executeApproveIntervention(AbstractInterventionResult intervention, Action callback)
            {
                interventionConfirm(intervention, callback);
            }
            
            /// <summary>
            /// Shows the overlay content on the overlay background drawable and fades it in,
            /// replacing the white layer set by setupGrayedOutOverlay.
            /// </summary>
            private void setDoneOverlay()
            {
                var overlayContent = overlay.FindViewById<View>(Resource.Id.inteventionOverlayContent);
                overlayContent.Visibility = ViewStates.Visible;
                overlay.SetBackgroundColor(Android.Graphics.Color.Transparent);
                overlay.SetBackgroundResource(Resource.Drawable.intervention_overlay_background);
                revealView(overlay);
            }

            /// <summary>
            /// Hides the overlay content and shows a white layer at 80% opacity over the card,
            /// without a fade.
            /// </summary>
            private void setupGrayedOutOverlay()
            {
                var overlayContent = overlay.FindViewById<View>(Resource.Id.inteventionOverlayContent);
                overlayContent.Visibility = ViewStates.Gone;
                overlay.SetBackgroundResource(0);
                overlay.SetBackgroundColor(Color.White);
                overlay.Alpha = 0.8f;
                overlay.Visibility = ViewStates.Visible;
            }

            private void operatorApprovalInterventionApprovedCallback()
            {
                setDoneOverlay();
                topYesButton.Enabled = false;
                topNoButton.Enabled = false;
            }

            private void operatorApprovalInterventionDenyDoneButtonClicked(Action interventionApproved)
            {
                removeItemsAction?.Invoke(items, () =>
                {
                    operatorApprovalInterventionApprovedCallback();
                    interventionApproved();
                });
            }

            private void executeRemoveItemsApproveIntervention(Action callback)
            {
                removeItemsAction?.Invoke(items, callback);
            }

            private void InterventionApproveCallback()
            {
                setDoneOverlay();
                topDoneButton.Enabled = false;
            }

            /// <summary>
            /// Enabled cards hide the overlay. Disabled cards are grayed again, because a previous
            /// bind may have turned the overlay into a done overlay.
            /// </summary>
            private void resetDoneState()
            {
                if (isInterventionEnabled)
                {
                    overlay.Visibility = ViewStates.Gone;
                }
                else
                {
                    setupGrayedOutOverlay();
                }
                topDoneButton.Enabled = true;
                topYesButton.Enabled = true;
                topNoButton.Enabled = true;
            }

            /// <summary>
            /// Starts at alpha 0, so the view fades in to full opacity.
            /// </summary>
            private void revealView(View layout)
            {
                layout.Alpha = 0f;
                layout.Visibility = ViewStates.Visible;
                layout.Animate().Alpha(1).Start();
            }
        }
        
    }
}
