/*
 * Extends the default top nav bar with an empty back-button setup that subclasses can override.
 */
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    public class MainActivityTopNavBar : DefaultTopNavBar, IMainActivityTopNavBar {
		public virtual void InitializeBackButton(View root)
		{
		}
	}
}
