/*
 * Looks up item weight signatures through a service agent and writes them into the shared list
 * model: the full list when no barcode was given, or just the first entry as the scanned item when
 * one was. It overrides the base reporting so that a linked-item warning fills the linked-item
 * model with outcome LinkedItemWarning. An item-not-found error becomes a placeholder
 * unknown-product entry with outcome itemNotFound.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
	public class ItemWeightSignatureActionHandler : ActionHandlerBase, IItemWeightSignatureActionHandler
	{
		private string barcode;
		private long? storeId;
		private BarcodeEntryAction? entryMethod;
		private IWeightSignatureListModelInspector modelInspector;

		public void Initialize(string barcode, long? storeId, BarcodeEntryAction? entryMethod)
		{
			this.barcode = barcode;
			this.storeId = storeId;
			this.entryMethod = entryMethod;
			modelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IItemWeightSignatureServiceAgent>();
			serviceAgent.Initialize(barcode, storeId, callback, entryMethod);
			await base.ExecuteAsync(serviceAgent);
			return outcome;
		}

		private void callback(List<ItemWeightSignatureHeader> weightSignatures)
		{
			if (barcode == null)
			{
				modelInspector.weightSignatures = weightSignatures;
			}
			else
			{
				// With a barcode, only the first header is kept as the scanned item, and any
				// further entries are ignored.
				modelInspector.scannedItemWeightSignature = weightSignatures[0];
			}

			// Clearing the cart keeps an item scan and a cart scan from both being set;
			// GetCartActionHandler does the reverse.
			SmartResolver.GetInstance<IWeightSignatureListModelInspector>().scannedCart = null;
			generateOutcome();
		}
		
		private void generateOutcome()
		{
			outcome = ActionHandlerOutcome.Success;
		}

		protected override void ReportWarning(SmartWarning smartWarning)
		{
			if (smartWarning is LinkedItemSmartWarning linkedItemSmartWarning)
			{
				var linkedItemModelInspector = SmartResolver.GetInstance<ILinkedItemModelInspector>();
				linkedItemModelInspector.Items = linkedItemSmartWarning.items;
				linkedItemModelInspector.Title = linkedItemSmartWarning.message;
				linkedItemModelInspector.Subtitle = linkedItemSmartWarning.description;
				outcome = ActionHandlerOutcome.LinkedItemWarning;
			}
			else
			{
				base.ReportWarning(smartWarning);
			}
		}

		protected override void ReportError(SmartException smartException)
		{
			if (smartException.code == SmartException.ItemNotFoundExceptionCode)
			{
				// The placeholder has zero average and zero valid samples and carries the scanned
				// barcode, which is also kept as unattachedSampleBarcode.
				ItemWeightSignatureHeader unidentifiedWeightSignatureHeader = new ItemWeightSignatureHeader();
				unidentifiedWeightSignatureHeader.avgWeight = 0;
				unidentifiedWeightSignatureHeader.barcode = barcode;
				unidentifiedWeightSignatureHeader.description =LanguageUtils.LocalizedString("samplingItemScanUnknownProduct").ToUpper();
				unidentifiedWeightSignatureHeader.validSamplesCount = 0;
				modelInspector.unattachedSampleBarcode = barcode;
				modelInspector.scannedItemWeightSignature = unidentifiedWeightSignatureHeader;
				outcome = ActionHandlerOutcome.itemNotFound;
			}
			else
			{
				base.ReportError(smartException);
			}
		}
	}
}
