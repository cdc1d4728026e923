/*
 * Shows a dialog that asks for a reason before overriding a validation. The dialog appears over
 * the current top activity and has one radio button per ReasonType. Override maps the checked
 * button back to the reasons list by its child index. It calls overrideAction with this view as
 * sender and the chosen reason, then closes. With nothing checked, Override raises a
 * MissingOverrideValidationReasonSmartException alert through SmartPopup and the dialog stays
 * open. The buttons are built on the calling thread, and the dialog is built and wired on the UI
 * thread. Every dismissal calls onDismiss.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Shared;

namespace com.mivalin.android.core.sdk
{

    public class ValidationOverrideView
    {
        public void Show(List<ReasonType> reasons, EventHandler<ReasonType> overrideAction, Action onDismiss)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            int res = Resource.Layout.validation_override_reasons;
            View contentView = act.LayoutInflater.Inflate(res, null);

            TextView titleTextView = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
            TextView overrideButton = contentView.FindViewById<TextView>(Resource.Id.dialogOverrideButton);
            Button cancelButton = contentView.FindViewById<Button>(Resource.Id.dialogCnacelButton);
            RadioGroup radioGroup = contentView.FindViewById<RadioGroup>(Resource.Id.radioGroup1);

            // One tint list is shared by all the radio buttons.
            ColorStateList colorStateList = create();

            // Buttons are added in list order, so child index i stands for reasons[i]. This holds
            // only while the group contains nothing but these buttons.
            foreach (ReasonType reason in reasons)
            {
                RadioButton radioButton = create(contentView, colorStateList, reason);
                radioGroup.AddView(radioButton);
            }
            
            FontsManager.Instance.overrideFonts(new List<View>() { radioGroup }, false);
            act.RunOnUiThread(() =>
            {
                AlertDialog dialog = VersionCheck.GetBuilder(act);
                dialog.SetOnDismissListener(new DialogOnDismissListener(() => onDismiss?.Invoke()));
                overrideButton.SetOnClickListener(new OnClickListener(() =>
                {
                    // With nothing checked, the lookup finds no child and IndexOfChild returns -1.
                    int index = getCheckedIndex(radioGroup);
                    if (index == -1)
                    {
                        SmartException exception = new MissingOverrideValidationReasonSmartException();
                        SmartPopup.Instance.Alert(exception);
                        return;
                    }

                    // reasons is the same list the buttons were built from, so the index is in
                    // range.
                    overrideAction(this, reasons[index]);
                    // Dismissed after the action, so onDismiss runs after overrideAction.
                    dialog.Dismiss();

                }));
                // Cancel closes without calling overrideAction; onDismiss still runs.
                cancelButton.SetOnClickListener(new OnClickListener(dialog.Dismiss));
                dialog.SetCanceledOnTouchOutside(false);
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
                dialog.SetView(contentView);
                if (!act.IsFinishing)
                {
                    dialog.Show();
                }
            });
        }

        /// <summary>
        /// Maps the enabled state to black, so the radio circles are tinted black while enabled.
        /// </summary>
        ColorStateList create()
        {
            int[][] states = new int[][] 
            {
                new int[] { Android.Resource.Attribute.StateEnabled },
            };
            int[] colors = new int[] { Color.Black };
            return new ColorStateList(states, colors);
        }

        /// <summary>
        /// Builds one radio button labelled with the reason's value, using 18sp text, 15dp left
        /// padding and margins of 8dp left and 13dp bottom, all converted to pixels.
        /// </summary>
        RadioButton create(View contentView, ColorStateList colorStateList, ReasonType reason)
        {
            RadioButton radioButton = new RadioButton(contentView.Context);
            radioButton.Text = reason.value;
            // Set color
            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.Lollipop))
            {
                radioButton.ButtonTintList = colorStateList;
            }
            radioButton.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);
            radioButton.SetPadding(DpiToPixelConverter.Convert(15), 0, 0, 0);
            RadioGroup.LayoutParams layoutParams = new RadioGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.SetMargins(DpiToPixelConverter.Convert(8), 0, 0, DpiToPixelConverter.Convert(13));
            radioButton.LayoutParameters = layoutParams;
            return radioButton;
        }

        /// <summary>
        /// Turns the checked button id into the button's position among the group's children.
        /// </summary>
        int getCheckedIndex(RadioGroup radioGroup)
        {
            int checkedId = radioGroup.CheckedRadioButtonId;
            View radioButton = radioGroup.FindViewById(checkedId);
            int index = radioGroup.IndexOfChild(radioButton);
            return index;
        }
    }
}
