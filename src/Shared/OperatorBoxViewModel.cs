/*
 * Drives the screen for one operator box. It reads the live weight and then the live image, and it
 * can reboot the waver or reset the scale. Every action handler gets the box id from the shared
 * operator box model inspector as a string. Its results land in that inspector, and the view reads
 * them from there, for example through GetLiveImage. GoBack clears the inspector, returns to the
 * box list and invokes finishAction.
 */
using System.Collections.Generic;

namespace Shared
{
    public class OperatorBoxViewModel : AdminMenuViewModel
    {
        public IOperatorBoxModelInspector waveModelInspector { get; private set; }
        public MivaLin.ObservableAction finishAction;

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            waveModelInspector = SmartResolver.GetInstance<IOperatorBoxModelInspector>();
            // The weight and image are fetched only when the inspector is not initialized yet.
            // When the view is created again with state already loaded, no new fetch happens.
            if (!waveModelInspector.IsInitialized())
            {
                waveModelInspector.Initialize();
                GetLiveWeight();
            }
        }

        public void GetLiveWeight()
        {
            ExecuteGetLiveWeightActionHandler();
        }

        void ExecuteGetLiveWeightActionHandler()
        {
            var actionHandler = SmartResolver.GetInstance<IGetLiveWeightActionHandler>();
            actionHandler.Initialize(waveModelInspector.BoxId.ToString());

			// The two requests are chained. The image is requested only after the weight request
			// finishes, and for every outcome except ScaleUnreachable.
			ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
			{
                if (outcome == ActionHandlerOutcome.ScaleUnreachable)
                {
                    var exception = new SmartException(SmartException.ScaleUnreachableExceptionCode, ExceptionLevel.Error);
                    // When the scale is unreachable, an error popup is shown, and dismissing it
                    // runs GoBack.
                    SmartPopup.Instance.Alert(exception, null, GoBack);
                }
                else{
                    // Failure outcomes other than ScaleUnreachable still lead on to the image
                    // request.
                    ExecuteGetLiveImageActionHandler();
                }
			});
        }

		void ExecuteGetLiveImageActionHandler()
		{
			var actionHandler = SmartResolver.GetInstance<IGetLiveImageActionHandler>();
			actionHandler.Initialize(waveModelInspector.BoxId.ToString());

            ExecuteActionHandlerAsync(actionHandler, true);
		}

        public void RebootWaver()
        {
            var actionHandler = SmartResolver.GetInstance<IRebootWaverActionHandler>();
            actionHandler.Initialize(waveModelInspector.BoxId.ToString());

            ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    var exception = new WaveRebootSuccessSmartException();
                    SmartPopup.Instance.Alert(exception);
                }
            });
        }

        public void ResetScale()
        {
            var actionHandler = SmartResolver.GetInstance<IResetScaleActionHandler>();
            actionHandler.Initialize(waveModelInspector.BoxId.ToString());


            // On Success, this shows the same reboot-success popup as RebootWaver and then fetches
            // the weight again. That fetch is chained to the image fetch in turn.
            ExecuteActionHandlerAsync(actionHandler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    var exception = new WaveRebootSuccessSmartException();
                    SmartPopup.Instance.Alert(exception);
                    GetLiveWeight();
                }
            });
        }

        public byte[] GetLiveImage()
        {
            return waveModelInspector.LiveImage;
        }

		public override List<MenuComponent> getMenuComponents()
		{
			return adminComponents;
		}

		public void GoBack()
		{
			// The inspector is cleared before navigating, so the next OnViewCreate sees it
			// uninitialized and fetches again.
			waveModelInspector.Clear();
            SmartNavigator.Instance.Navigate<OperatorBoxListViewModel>();

            // finishAction is a public field that may be null. Here it is invoked only when it has
            // been set.
            finishAction?.Invoke();
		}
    }
}
