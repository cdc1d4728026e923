using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Scan step of sampling: a scanned item shows its weight signature, a scanned cart its tare;
	/// the sampler's recent signatures are listed below.
	/// </summary>
	public class SamplingItemScanViewModel : AdminMenuViewModel
	{
		public IWeightSignatureListModelInspector weightSignatureListModelInspector { get; private set; }

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
			if (!weightSignatureListModelInspector.IsInitialized())
				weightSignatureListModelInspector.Initialize();
		}

		/// <summary>
		/// The recent signatures are loaded once, when the scanner is first ready.
		/// </summary>
		public void OnScannerInitialized()
		{
			var operatorId = GetUserLifecycleManager().GetOpertorId();
			if (weightSignatureListModelInspector.weightSignatures != null || operatorId == null)
				return;
			var handler = SmartResolver.GetInstance<IHistoricalWeightSignaturesActionHandler>();
			handler.initialize(operatorId.Value, SamplingStore.Id(), true);
			ExecuteActionHandlerAsync(handler, false);
		}

		/// <summary>
		/// The scanner pauses while the barcode is classified and looked up, and resumes after.
		/// </summary>
		public void OnScanBarcode(SmartBarcode barcode, BarcodeEntryAction action)
		{
			SmartResolver.GetInstance<IScannerManager>().Pause();
			var dataPattern = SmartResolver.GetInstance<IRecognizeDataPatternActionHandler>();
			dataPattern.initialize(barcode.Data);
			ExecuteActionHandlerAsync(dataPattern, true, outcome =>
			{
				IActionHandlerBase handler;
				if (outcome == ActionHandlerOutcome.DataPatternCart)
				{
					var cartHandler = SmartResolver.GetInstance<IGetCartActionHandler>();
					cartHandler.Initialize(barcode.Data);
					handler = cartHandler;
				}
				else
				{
					var itemHandler = SmartResolver.GetInstance<IItemWeightSignatureActionHandler>();
					itemHandler.Initialize(barcode.Data, SamplingStore.Id(), action);
					handler = itemHandler;
				}
				ExecuteActionHandlerAsync(handler, true, result =>
				{
					// As MainViewModel does: the chosen linked item is looked up as if it was scanned.
					if (result == ActionHandlerOutcome.LinkedItemWarning)
						SmartPopup.Instance.ShowLinkedItemPopup(index =>
						{
							var items = SmartResolver.GetInstance<ILinkedItemModelInspector>().Items;
							if (index >= 0 && index < items.Count)
								OnScanBarcode(new SmartBarcode(items[index].barcode, BarcodeType.Code128), BarcodeEntryAction.SELECTED);
						});
					SmartResolver.GetInstance<IScannerManager>().Resume();
				});
			});
		}

		/// <summary>
		/// A negative position stands for the scanned item shown above the list.
		/// </summary>
		public void sampleChosen(int position)
		{
			weightSignatureListModelInspector.chosenItemWeightSignature = position < 0
				? weightSignatureListModelInspector.scannedItemWeightSignature
				: weightSignatureListModelInspector.weightSignatures[position];
			SmartResolver.GetInstance<ISamplingNavigator>().NavigateToItemSamplesView();
		}

		public void cartChosen()
		{
			SmartResolver.GetInstance<ISamplingNavigator>().NavigateToScanWaveView();
		}

		public void OnBackPressed()
		{
			var navigator = SmartResolver.GetInstance<ISamplingNavigator>();
			if (SmartResolver.GetInstance<ISamplingOptionsNavigator>()?.IsSupported() ?? false)
				navigator.NavigateToSamplingOptionsView();
			else if (SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>()?.IsSupported() ?? false)
				navigator.NavigateToStoreSelectionView();
			else
				navigator.QuitSampling();
		}

		public override List<MenuComponent> getMenuComponents()
		{
			return adminComponents;
		}
	}

	/// <summary>
	/// The store samples are taken in: the selected store, or none when store selection is skipped.
	/// </summary>
	public static class SamplingStore
	{
		public static long? Id()
		{
			var selected = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
			return selected != null && selected.IsStoreSelected() ? selected.StoreId : (long?)null;
		}
	}
}
