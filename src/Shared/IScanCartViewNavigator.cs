/*
 * Navigator that goes back and takes an optional action, null by default, for the navigation.
 */
using System;

namespace Shared
{
    public interface IScanCartViewNavigator
    {
        void NavigateBack(Action onNavigation = null);
    }
}
