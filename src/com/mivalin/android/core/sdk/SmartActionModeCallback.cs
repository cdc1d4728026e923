/*
 * Default action-mode callback for text selection and insertion. It lets every action mode start
 * with its default menu and handles no item clicks, so the standard actions run. Its methods are
 * virtual so subclasses can change this.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Java.Util;
using Shared;
using Shared.MivaLin.Popups;
using System;

namespace com.mivalin.android.core.sdk
{
    public class SmartActionModeCallback : Java.Lang.Object, ISmartActionModeCallback
    {
        public virtual bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            // Returning false leaves the click to the default handling.
            return false;
        }

        public virtual bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            // Returning true lets the action mode be created.
            return true;
        }

        public virtual void OnDestroyActionMode(ActionMode mode)
        {

        }

        public virtual bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            return true;
        }
    }
}
