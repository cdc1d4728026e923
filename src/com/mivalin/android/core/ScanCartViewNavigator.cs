/*
 * Handles back navigation from the scan cart. If the resolved nav bar shows a back button, it
 * navigates to the active order; otherwise it arms double-press-to-exit.
 */
using System;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class ScanCartViewNavigator : IScanCartViewNavigator
    {
        public void NavigateBack(Action onNavigation = null)
        {
            if (SmartResolver.GetInstance<IScanCartTopNavBar>().showBackButton())
            {
                onNavigation?.Invoke();
                SmartResolver.GetInstance<ILocalizationUtil>().NavigateWithActiveOrder();
                return;
            }

            // The callback is passed on here rather than invoked, so DoublePressToExit decides
            // when it runs.
            AppUnloader.Instance.DoublePressToExit(SmartResolver.GetInstance<ITopActivity>().getTopActivity(), onNavigation);
        }
    }
}
