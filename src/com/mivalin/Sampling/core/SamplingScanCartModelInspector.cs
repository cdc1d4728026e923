/*
 * Holds the cart-scan screen state: the cart identifier, its current weight, the weight read from
 * a scanned wave, and flags for a scanned wave and a chosen cart type. The weight setters notify
 * the formatted kilogram strings rather than the raw numbers. SetCart fills this state from a
 * cart, and Clear resets it.
 */
using System;
using Shared;

namespace com.mivalin.Sampling.core
{
	public class SamplingScanCartModelInspector : BaseLifecycleModelInspector, ISamplingScanCartModelInspector
	{
		private string _cartId;
		private double _currentCartWeight;
		private double _scannedWaveWeight;
		private bool _didScanWave;
		private bool _didChooseCartType;

		public string cartId
		{
			get => _cartId;
			set
			{
				_cartId = value;
				RaisePropertyChanged(() => cartId);
			}
		}

		public double currentCartWeight
		{
			get => _currentCartWeight;
			set
			{
				_currentCartWeight = value;
				RaisePropertyChanged(() => currentCartWeightStr);
			}
		}

		public string currentCartWeightStr => UnitOfMeasureUtils.GetDisplayableWeight(currentCartWeight, UnitOfMeasure.Kg);

		public double scannedWaveWeight
		{
			get => _scannedWaveWeight;
			set
			{
				_scannedWaveWeight = value;
				// Only a weight above zero counts as a scanned wave, so 1.5 gives true and 0 or a
				// negative value gives false.
				didScanWave = value.CompareTo(0) > 0;
				RaisePropertyChanged(() => scannedWaveWeightStr);
			}
		}

		public string scannedWaveWeightStr => UnitOfMeasureUtils.GetDisplayableWeight(scannedWaveWeight, UnitOfMeasure.Kg);

		public bool didScanWave
		{
			get => _didScanWave;
			set
			{
				_didScanWave = value;
				RaisePropertyChanged(() => didScanWave);
			}
		}

		public bool didChooseCartType
		{
			get => _didChooseCartType;
			set
			{
				_didChooseCartType = value;
				RaisePropertyChanged(() => didChooseCartType);
			}
		}

		public void SetCart(Cart cart)
		{
			// A cart without an id is shown by its barcode.
			cartId = cart.id == null ? cart.barcode : cart.id.ToString();
			currentCartWeight = cart.weight;
			didScanWave = false;
			int amountOfSupportedCardTypes = SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes.Count;
			// The type counts as chosen if the cart already has one, or if only one cart type is
			// supported, since there is then nothing to pick.
			didChooseCartType = cart.type != null || amountOfSupportedCardTypes == 1;
		}

		public override void Clear()
		{
			base.Clear();
			// Backing fields are written directly, so no notifications fire here, and _cartId
			// keeps its value.
			_currentCartWeight = 0;
			_scannedWaveWeight = 0;
			_didScanWave = false;
			_didChooseCartType = false;
		}

		/// <summary>
		/// The order must match OnRestoreState, which reads the fields back by position.
		/// </summary>
		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			serializer.WriteString(_cartId);
			serializer.WriteDouble(_currentCartWeight);
			serializer.WriteDouble(_scannedWaveWeight);
			serializer.WriteBoolean(_didScanWave);
			serializer.WriteBoolean(_didChooseCartType);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			_cartId = deserializer.ReadString();
			_currentCartWeight = deserializer.ReadDouble();
			_scannedWaveWeight = deserializer.ReadDouble();
			_didScanWave = deserializer.ReadBoolean();
			_didChooseCartType = deserializer.ReadBoolean();
		}
	}
}
