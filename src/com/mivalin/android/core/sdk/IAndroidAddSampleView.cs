/*
 * Android add-sample view that also acts as a dots menu delegate; it is set up from a Context and
 * a root ViewGroup.
 */
using Android.Content;
using Android.Views;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public interface IAndroidAddSampleView : IAddSampleView,IDotsMenuDelegate
    {
        void Initialize(Context context, ViewGroup root);
    }
}
