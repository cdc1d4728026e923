/*
 * Shows a dialog over the current top activity from a layout a subclass supplies, then strips the
 * padding, background and margins the dialog frame puts around it. Show inflates the view and
 * passes it to onInflateView on the calling thread, and only then builds the dialog on the UI
 * thread, where onCreateDialog and cancelable are consulted. The instance listens for the view's
 * attachment to a window, which happens once the dialog is shown, and clears the frame at that
 * point.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Shared;
using Color = Android.Graphics.Color;

namespace com.mivalin.android.core.sdk
{
    public abstract class AlertDialogBase: Java.Lang.Object, View.IOnAttachStateChangeListener
    {
        protected abstract int getViewResourceId();
        protected abstract bool cancelable();
        protected abstract void onInflateView(View view);
        protected abstract void onCreateDialog(AlertDialog dialog);

        protected void Show()
        {
            var activity = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            // Nothing is shown when there is no top activity or it is closing, and no subclass
            // hook is called in that case.
            if (activity == null || activity.IsFinishing)
            {
                return;
            }

            var view = activity.LayoutInflater.Inflate(getViewResourceId(), null);

            onInflateView(view);
            // Registered before the dialog exists so that clearBackground runs as soon as
            // dialog.Show attaches the view.
            view.AddOnAttachStateChangeListener(this);

            activity.RunOnUiThread(() =>
            {
                var dialog = VersionCheck.GetBuilder(activity);
                onCreateDialog(dialog);

                dialog.SetCanceledOnTouchOutside(cancelable());

                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                view.LayoutDirection = Android.Views.LayoutDirection.Locale;

                dialog.SetView(view);

                // Checked again because the activity can start finishing between posting this
                // callback and running it.
                if (!activity.IsFinishing)
                {
                    dialog.Show();

                    // The window attributes are copied and reassigned after Show; a width of -1 is
                    // MATCH_PARENT, so the dialog spans the screen width.
                    var layoutParams = new WindowManagerLayoutParams();
                    layoutParams.CopyFrom(dialog.Window.Attributes);
                    layoutParams.Width = -1;

                    dialog.Window.Attributes = layoutParams;
                }
            });
        }

        /// <summary>
        /// Walks up from the attached view: the grandparent loses its padding and background, and
        /// the great-grandparent loses its margins. Each step stops quietly when the chain ends
        /// early.
        /// </summary>
        void clearBackground(View view)
        {
            var parent = view.Parent;

            if (parent == null)
            {
                return;
            }

            parent = parent.Parent;

            if (parent == null)
            {
                return;
            }

            (parent as ViewGroup).SetPadding(0, 0, 0, 0);
            (parent as ViewGroup).Background = new ColorDrawable(Color.Transparent);

            parent = parent.Parent;

            if (parent == null)
            {
                return;
            }

            var widgetParentContainer = parent as ViewGroup;
            var layoutParams = widgetParentContainer.LayoutParameters as ViewGroup.MarginLayoutParams;
            layoutParams.SetMargins(0, 0, 0, 0);
            widgetParentContainer.LayoutParameters = layoutParams;
        }

        #region View.IOnAttachStateChangeListener

        public void OnViewAttachedToWindow(View attachedView)
        {
            clearBackground(attachedView);
        }

        public void OnViewDetachedFromWindow(View detachedView)
        {
        }

        #endregion
    }
}
