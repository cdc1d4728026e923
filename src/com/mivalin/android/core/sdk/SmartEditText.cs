/*
 * EditText whose selection and insertion action menus and input type come from resolved services.
 * Every constructor installs the resolved ISmartActionModeCallback and then filters the input
 * type. Every later change through InputType or SetRawInputType is passed through
 * ISmartEdittextInputType.getRestrictedInputType.
 */
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Shared;
using System;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Class <c>SmartEditText</c> is used as a custom edittext whose input type
    /// is restricted by the registered input type provider
    /// </summary>
    public class SmartEditText : EditText
    {
        /// <summary>
        /// Guards enforceInputTypeRestrictions against re-entry while it writes the filtered type
        /// back.
        /// </summary>
        private bool isInEditMode;

        public SmartEditText(Context context) : base(context)
        {
            initialize();
        }

        public SmartEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public SmartEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public SmartEditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// Instances created by the runtime get the same setup as ones built from code or layouts.
        /// </summary>
        protected SmartEditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            initialize();
        }

        private void initialize()
        {
            setupActionModeCallback();
        }

        private void setupActionModeCallback()
        {
            var callback = SmartResolver.GetInstance<ISmartActionModeCallback>();
            CustomSelectionActionModeCallback = callback;
            // The insertion action-mode callback is set only on versions that pass the M check.
            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.M))
            {
                CustomInsertionActionModeCallback = callback;
            }
            enforceInputTypeRestrictions();
        }

        /// <summary>
        /// The requested type is applied first and then replaced by the restricted one.
        /// </summary>
        public override void SetRawInputType(Android.Text.InputTypes type)
        {
            base.SetRawInputType(type);
            enforceInputTypeRestrictions();
        }

        public override Android.Text.InputTypes InputType
        {
            get
            {
                return base.InputType;
            }
            set
            {
                base.InputType = value;
                enforceInputTypeRestrictions();
            }
        }

        private void enforceInputTypeRestrictions()
        {
            if (isInEditMode)
            {
                return;
            }
            var inputType = SmartResolver.GetInstance<ISmartEdittextInputType>().getRestrictedInputType(InputType);
            // Writes go through base members so the overrides do not filter again; the flag also
            // blocks any nested call back into this method.
            isInEditMode = true;
            base.InputType = inputType;
            base.SetRawInputType(inputType);
            isInEditMode = false;
        }
    }
}
