/*
 * Drives the screen where a scanned cart is weighed by scanning a wave and then saved with a cart
 * type. On creation it loads the cart held in the shared list model into the cart-scan model. A
 * scanned barcode pauses the scanner, asks an action handler for that wave's weight, alerts on
 * failure and resumes scanning. Saving writes the type and the wave weight onto the shared cart,
 * and only a successful save navigates back.
 */
using System;
using Android.Views;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Model;

namespace com.mivalin.Sampling.core
{
	public class SamplingScanWaveCartViewModel : AdminMenuViewModel
	{
		public ISamplingScanCartModelInspector samplingScanCartModelInspector { get; private set; }
		private IWeightSignatureListModelInspector weightSignatureListModelInspector;
		public Action onBackNavigation;

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
			samplingScanCartModelInspector = SmartResolver.GetInstance<ISamplingScanCartModelInspector>();
			samplingScanCartModelInspector.Initialize();
			// SetCart reads the cart that was placed in the list model earlier, for example by
			// GetCartActionHandler.
			samplingScanCartModelInspector.SetCart(weightSignatureListModelInspector.scannedCart);
		}

		public void DidScanBarcode(SmartBarcode barcode)
		{
			SmartResolver.GetInstance<IScannerManager>().Pause();
			GetWeightFromWave(barcode.Data);
		}

		private void GetWeightFromWave(string barcode)
		{
			ExecuteGetWeightFromBoxActionHandler(barcode);
		}

		private void ExecuteGetWeightFromBoxActionHandler(string barcode)
		{
			IGetWeightFromBoxActionHandler getWeightFromBoxActionHandler
				= SmartResolver.GetInstance<IGetWeightFromBoxActionHandler>();
			getWeightFromBoxActionHandler.Initialize(barcode);
			ExecuteActionHandlerAsync(getWeightFromBoxActionHandler, true, getWaveWeightCallbackFinish);
		}

		private void getWaveWeightCallbackFinish(ActionHandlerOutcome outcome)
		{
			if (outcome == ActionHandlerOutcome.Failed)
			{
				SmartException weightOutOfRangeException = new SmartException(SmartException.SamplingWaveNotFoundExceptionCode, ExceptionLevel.Critical);
				SmartPopup.Instance.Alert(weightOutOfRangeException);
			}

			// Resume runs for every outcome, so scanning restarts both after success and after the
			// alert.
			SmartResolver.GetInstance<IScannerManager>().Resume();
		}

		public void saveCart(ChosenCartType chosenCartType)
		{
			CartType type;
			switch (chosenCartType)
			{
				case ChosenCartType.Cart:
					type = CartType.Trolley;
					break;
				case ChosenCartType.basket:
					type = CartType.Basket;
					break;
				default:
					// Any other choice keeps the cart's existing type, or falls back to the first
					// supported type when the cart has none.
					type = getDefualtCartType();
					break;
			}
			
			weightSignatureListModelInspector.scannedCart.type = type;
			// The saved weight is the wave weight from the cart-scan model, not the weight the
			// cart was loaded with.
			weightSignatureListModelInspector.scannedCart.weight = samplingScanCartModelInspector.scannedWaveWeight;
			executeSaveCartActionHandlerAsync(new Cart[] { weightSignatureListModelInspector.scannedCart });
		}

		private void executeSaveCartActionHandlerAsync(Cart[] carts)
		{
			ISaveCartSampleActionHandler saveCartActionHandler = SmartResolver.GetInstance<ISaveCartSampleActionHandler>();
			saveCartActionHandler.initialize(carts);
			ExecuteActionHandlerAsync(saveCartActionHandler, true, (ActionHandlerOutcome outcome) =>
			{
				if (outcome == ActionHandlerOutcome.Success)
				{
					OnBackPressed();
				}
			});
		}

		private CartType getDefualtCartType()
		{
			CartType? cartType = weightSignatureListModelInspector.scannedCart.type;
			
			cartType ??= SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes[0];
			
			return cartType.Value;
		}

		public void OnBackPressed()
		{
			// onBackNavigation runs before the model is cleared, so it can still read the
			// cart-scan state.
			onBackNavigation?.Invoke();
			samplingScanCartModelInspector.Clear();
			SmartNavigator.Instance.Navigate<SamplingItemScanViewModel>();
		}

		public override System.Collections.Generic.List<MenuComponent> getMenuComponents()
		{
			return adminComponents;
		}
	}
}
