/*
 * Keeps the list of bag items and aligns each bag's price, rewards and quantity with the matching
 * item in the current order. The list lives in a static field, so every instance shares it. It is
 * saved and restored with the inspector's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared
{
	public class BagsModelInspector : BaseLifecycleModelInspector, IBagsModelInspector
	{
		private static List<ScannedItem> _bags;

		public List<ScannedItem> Bags
		{
			get
			{
				return _bags;
			}
			set
			{
				_bags = value;
				// The sync runs before the change notice, so listeners see bags that already match
				// the order.
				syncOrderWithBags();
				RaisePropertyChanged(() => Bags);
			}
		}

		public void syncOrderWithBags()
		{
			// The order is fetched before the empty check and is dereferenced in the loop, so a
			// non-empty list needs a current order.
			var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();

			if (_bags == null || _bags.Count == 0)
			{
				return;
			}

			foreach (var bag in _bags)
			{
				if (bag.hasPromos && bag.quantity == 0)
				{
					bag.salePrice.totalPrice = 0;
					bag.rewards = new List<PriceReductionReward>();
				}

				// Matches by barcode equality, and order items without a barcode never match. An
				// unmatched bag is zeroed to price 0, no rewards and quantity 0.
				var foundScannedItem = smartOrder.items.FirstOrDefault(si => si.item.barcode != null
																			 ? si.item.barcode.Equals(bag.item.barcode)
																			 : false);

				if (foundScannedItem != null)
				{
					bag.salePrice.totalPrice = foundScannedItem.price;
					bag.rewards = foundScannedItem.rewards;
					bag.quantity = foundScannedItem.quantity;
				}
				else
				{
					bag.salePrice.totalPrice = 0;
					bag.rewards = new List<PriceReductionReward>();
					bag.quantity = 0;
				}
				
			}
		}

		public override void Clear()
		{
			base.Clear();
			Bags = null;
		}

		public int getBagIndex(ScannedItem currentScannedItemChange)
		{
			int currentIndex = -1;
			// Compares item references rather than barcodes and keeps the last match; returns -1
			// when nothing matches.
			for (int i = 0; i < Bags.Count; i++)
			{
				if (Bags[i].item == currentScannedItemChange.item)
				{
					currentIndex = i;
				}
			}
			return currentIndex;
		}

		#region SavedStateOwner

		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			serializer.WriteSerializableList(_bags, flags);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			// Writes the field directly and bypasses the setter, so no sync or change notice runs
			// on restore.
			_bags = deserializer.ReadDeserializableList<ScannedItem>();
		}

		#endregion
	}
}
