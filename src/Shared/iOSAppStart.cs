/*
 * Starts the app for MvvmCross through the synchronous Start, which navigates to the splash screen
 * and then sets IsStarted.
 */
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace Shared
{
    public class iOSAppStart : IMvxAppStart
    {
        public iOSAppStart()
        {

        }

        public bool IsStarted { get; set; }

        public void ResetStart()
        {
            throw new System.NotImplementedException();
        }
        public void Start(object hint = null)
        {
            SmartNavigator.Instance.Navigate<SplashScreenViewModel>();
            IsStarted = true;
        }

        public Task StartAsync(object hint = null)
        {
            throw new System.NotImplementedException();
        }
    }
}
