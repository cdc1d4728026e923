/*
 * Release contract: show the splash screen, handle a sampling IP change and go to release.
 */
using com.mivalin.devices.api;

namespace Shared {
    public interface IReleaseOrder {
        void ShowSplashScreen();
        void SamplingIpChanged();
        
        void goToRelease();
    }
}
