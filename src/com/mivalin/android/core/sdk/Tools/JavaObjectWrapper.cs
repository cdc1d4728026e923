using Android.Content;
using Android.Support.V7.Widget;

namespace com.mivalin.android.core.sdk.tools
{
    /// <summary>
    /// Carries a C# object where Android expects a Java object (adapter items, filter results).
    /// </summary>
    public class JavaObjectWrapper<T> : Java.Lang.Object
    {
        public T Obj { get; set; }
    }

    /// <summary>
    /// Linear layout manager for pages the user does not swipe between; the code moves the pages.
    /// </summary>
    public class UnscrollableLayoutManager : LinearLayoutManager
    {
        public UnscrollableLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { }
    }
}
