/*
 * Holds the shared list-screen state for sampling: the weight-signature history, the scanned and
 * chosen items, a barcode for samples not tied to a known item, and the scanned cart. The
 * scanned-item setter also relabels entries that lack an id as unknown product.
 * SyncWeightSignaturesWithSamples copies the statistics from the selected-item model into the
 * scanned item and the matching history entry. It then removes that entry if the current operator
 * has no sample on it, or adds a missing scanned item at the head of the history. State is saved
 * and restored in a fixed field order.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace com.mivalin.Sampling.core
{
	public class WeightSignatureListModelInspector : BaseLifecycleModelInspector, IWeightSignatureListModelInspector
	{
		private List<ItemWeightSignatureHeader> _weightSignatures;
		private ItemWeightSignatureHeader _scannedItemWeightSignature;
		private ItemWeightSignatureHeader _chosenItemWeightSignature;
		private string _unattachedSampleBarcode;
		private Cart _scannedCart;

		public List<ItemWeightSignatureHeader> weightSignatures
		{
			get => _weightSignatures;
			set
			{
				_weightSignatures = value;
				RaisePropertyChanged(() => weightSignatures);
			}
		}

		public ItemWeightSignatureHeader scannedItemWeightSignature
		{
			get => _scannedItemWeightSignature;
			set
			{
				_scannedItemWeightSignature = value;
				// A null or empty id marks an item the lookup did not identify, so the description
				// is replaced on the passed object itself; for example, a header with id "" gets
				// the localized unknown-product text.
				if (value != null && string.IsNullOrEmpty(value.id))
				{
					value.description = LanguageUtils.LocalizedString("samplingItemScanUnknownProduct").ToUpper();
				}

				RaisePropertyChanged(() => scannedItemWeightSignature);
			}
		}

		public ItemWeightSignatureHeader chosenItemWeightSignature
		{
			get => _chosenItemWeightSignature;
			set
			{
				_chosenItemWeightSignature = value;
				RaisePropertyChanged(() => chosenItemWeightSignature);
			}
		}

		public string unattachedSampleBarcode
		{
			get => _unattachedSampleBarcode;
			set
			{
				_unattachedSampleBarcode = value;
				RaisePropertyChanged(() => unattachedSampleBarcode);
			}
		}

		public Cart scannedCart
		{
			get => _scannedCart;
			set
			{
				_scannedCart = value;
				RaisePropertyChanged(() => scannedCart);
			}
		}

		public void  SyncWeightSignaturesWithSamples()
		{
			ISelectedItemWeightSignatureModelInspector itemSamplesModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
			// The history entry is matched by item id, and both a null history list and a missing
			// match give -1.
			int selectedWeightSignatureIndex = _weightSignatures?.FindIndex((ws) => ws.id == itemSamplesModelInspector.itemId) ?? -1;
			if(_scannedItemWeightSignature != null)
			{
				_scannedItemWeightSignature.stdDev = itemSamplesModelInspector.STD;
				_scannedItemWeightSignature.avgWeight = itemSamplesModelInspector.AverageWeight;
				_scannedItemWeightSignature.validSamplesCount = itemSamplesModelInspector.NumberOfSamples;
				// Assigning the same object through the property reruns the unknown-product check
				// and raises the notification for the updated statistics.
				scannedItemWeightSignature = _scannedItemWeightSignature;
			}
			if(selectedWeightSignatureIndex != -1)
			{
				ItemWeightSignatureHeader selectedWeightSignature = _weightSignatures[selectedWeightSignatureIndex];
				selectedWeightSignature.stdDev = itemSamplesModelInspector.STD;
				selectedWeightSignature.avgWeight = itemSamplesModelInspector.AverageWeight;
				selectedWeightSignature.validSamplesCount = itemSamplesModelInspector.NumberOfSamples;

				// The matched entry is updated first, so it holds the new statistics even if it is
				// then taken out of the list.
				RemoveScannedItemFromHistoricalSignatures(selectedWeightSignature);
			}
            else if (_scannedItemWeightSignature != null)
            {
				// Only an item whose id is absent from the history can be added, so an entry with
				// the same id is not inserted twice.
				AddScannedItemToHistoricalSignatures();
			}
		}

		private void AddScannedItemToHistoricalSignatures()
		{
			ISelectedItemWeightSignatureModelInspector selectedWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
			long? selectedWeightSignatureOperatorId = SmartResolver.GetInstance<IUserLifecycleManager>()
																   .GetOpertorId();
			ItemWeightSignatureHeader newlyAddedWeightSignature = new ItemWeightSignatureHeader();
			// Samples without a samplerId never match, so anonymous samples cannot make an item
			// appear in the history.
			// Nothing is added if the list was never loaded or was cleared, because
			// _weightSignatures is then null.
			if (selectedWeightSignatureModelInspector.Samples.Find((sample) => sample.samplerId.HasValue && sample.samplerId == selectedWeightSignatureOperatorId) != null
			    && !string.IsNullOrEmpty(selectedWeightSignatureModelInspector.itemId)
			    && !string.IsNullOrEmpty(selectedWeightSignatureModelInspector.ItemDescription)
			    && _weightSignatures != null)
			{
				newlyAddedWeightSignature.id = selectedWeightSignatureModelInspector.itemId;
				newlyAddedWeightSignature.barcode = selectedWeightSignatureModelInspector.itemBarcode;
				newlyAddedWeightSignature.description = selectedWeightSignatureModelInspector.ItemDescription;
				newlyAddedWeightSignature.stdDev = selectedWeightSignatureModelInspector.STD;
				newlyAddedWeightSignature.avgWeight = selectedWeightSignatureModelInspector.AverageWeight;
				newlyAddedWeightSignature.validSamplesCount = selectedWeightSignatureModelInspector.NumberOfSamples;
				// Index 0 puts the most recently sampled item at the head of the history.
				// Assigning the list back raises the notification, because the list itself was
				// changed in place.
				_weightSignatures.Insert(0, newlyAddedWeightSignature);
				weightSignatures = _weightSignatures;
			}
		}

		private void RemoveScannedItemFromHistoricalSignatures(ItemWeightSignatureHeader weightSignatureFromHistoricalList)
		{
			ISelectedItemWeightSignatureModelInspector selectedWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
			long? selectedWeightSignatureOperatorId = SmartResolver.GetInstance<IUserLifecycleManager>()
			                                                       .GetOpertorId();
			// Removal happens when no sample of the selected item belongs to the current operator,
			// as when that operator's last sample is gone; samples from other samplers do not keep
			// the entry.
			if (selectedWeightSignatureModelInspector.Samples.Find((sample) => sample.samplerId.HasValue && sample.samplerId == selectedWeightSignatureOperatorId) == null)
			{
				_weightSignatures.Remove(weightSignatureFromHistoricalList);
				weightSignatures = _weightSignatures;
			}
		}

		public override void Clear()
		{
			base.Clear();
			// Fields are reset directly, so Clear raises no change notifications for them.
			_scannedCart = null;
			_unattachedSampleBarcode = null;
			_chosenItemWeightSignature = null;
			_scannedItemWeightSignature = null;
			_weightSignatures = null;
		}

		/// <summary>
		/// The write order must match OnRestoreState, which reads the same five values back in
		/// sequence.
		/// </summary>
		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			serializer.WriteSerializableList(_weightSignatures, flags);
			serializer.WriteSerializable(_scannedItemWeightSignature, flags);
			serializer.WriteSerializable(_chosenItemWeightSignature, flags);
			serializer.WriteString(_unattachedSampleBarcode);
			serializer.WriteSerializable(_scannedCart, flags);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			_weightSignatures = deserializer.ReadDeserializableList<ItemWeightSignatureHeader>();
			_scannedItemWeightSignature = deserializer.ReadDeserializable<ItemWeightSignatureHeader>();
			_chosenItemWeightSignature = deserializer.ReadDeserializable<ItemWeightSignatureHeader>();
			_unattachedSampleBarcode = deserializer.ReadString();
			_scannedCart = deserializer.ReadDeserializable<Cart>();
		}
	}
}
