using System;
using System.Threading.Tasks;
using Android.Support.V4.Widget;
using Android.Widget;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Runs the action when the user pulls the list down to refresh.
    /// </summary>
    public class PullToRefreshListener : Java.Lang.Object, SwipeRefreshLayout.IOnRefreshListener
    {
        private readonly Func<Task> onRefresh;

        public PullToRefreshListener(Action onRefresh) : this(() => { onRefresh?.Invoke(); return Task.CompletedTask; })
        {
        }

        public PullToRefreshListener(Func<Task> onRefresh)
        {
            this.onRefresh = onRefresh;
        }

        public async void OnRefresh()
        {
            if (onRefresh != null)
            {
                await onRefresh();
            }
        }
    }

    /// <summary>
    /// Runs the action when the popup window is dismissed.
    /// </summary>
    public class PopupWindowOnDismissListener : Java.Lang.Object, PopupWindow.IOnDismissListener
    {
        private readonly Action onDismiss;

        public PopupWindowOnDismissListener(Action onDismiss)
        {
            this.onDismiss = onDismiss;
        }

        public void OnDismiss()
        {
            onDismiss?.Invoke();
        }
    }
}
