/*
 * Two parameterless navigation calls and a bool check on whether to show the deep-link popup.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface IRetailerDeepLinkNavigator
    {
        void navigateToRetailerApp();
        void navigateToCampaign();
        bool shouldShowDeepLinkPopup();
    }
}
