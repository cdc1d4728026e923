/*
 * Tracks an edit mode over the current order. Switching it on snapshots the order's carts and
 * items and caches the order id, and didMakeChanges later compares the live order against that
 * snapshot. Edit mode, the owned-bags sub-mode and the snapshot lists are persisted through the
 * lifecycle save and restore hooks and reset by Clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared {
	
	public class EditModeModelInspector: BaseLifecycleModelInspector, IEditModeModelInspector
	{

		private bool _isEditMode;
		public bool isEditMode { 
			get => _isEditMode;
			// Every assignment of true retakes the snapshot, even when edit mode is already on.
			// Assigning false also turns off owned-bags editing but leaves the snapshot in place.
			set {
				_isEditMode = value;
				if (value) {
					initializeOldLists ();
					EditModeModelInspector.saveOrderToCache ();
				}
				if (!value) {
					isEditOwnedBagsMode = false;
				}
			}
		}

		public bool isEditOwnedBagsMode { get; set; }
		
		private List<ScannedItem> oldItemList;
		private List<Cart> oldCartList;

		/// <summary>
		/// Stores the current order id in the cache, with its decimal text as the key and the id
		/// itself as the value.
		/// </summary>
		private static void saveOrderToCache ()
		{
			var ticketNumber = SmartResolver.GetInstance<ITransactionLifecycleManager> ().GetSmartOrder ().id;
			var cacher = SmartResolver.GetInstance<ICacher> ();

			cacher.SaveLong(ticketNumber.ToString(), ticketNumber);
		}

		private void initializeOldLists() {
			var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager> ().GetSmartOrder ();
			oldCartList = smartOrder.carts;
			oldItemList = smartOrder.items;
		}

		/// <summary>
		/// Reports no change when no snapshot exists. Otherwise a count mismatch counts as a change
		/// first. With equal counts, both lists are compared in both directions with Except, which
		/// uses the element types' equality: old items [A,B] against current [A,C] yield [B] and
		/// report a change.
		/// </summary>
		public bool didMakeChanges() {
			if (oldCartList == null || oldItemList == null) {
				return false;
			}

			var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
			List<ScannedItem> currentItemList = smartOrder.items;
			List<Cart> currentCartList = smartOrder.carts;

			if (currentItemList.Count != oldItemList.Count || currentCartList.Count != oldCartList.Count) {
				return true;
			}

			var differentItems = oldItemList.Except(currentItemList).ToList();
			var differentAddedItems = currentItemList.Except(oldItemList).ToList();
			if (differentItems.Count > 0 || differentAddedItems.Count > 0) {
				return true;
			}

			var differentCarts = oldCartList.Except(currentCartList).ToList();
			var differentAddedCarts = currentCartList.Except(oldCartList).ToList();
			if (differentCarts.Count > 0 || differentAddedCarts.Count > 0) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// The write order here must match the read order in OnRestoreState: edit flag, owned-bags
		/// flag, item snapshot, then cart snapshot.
		/// </summary>
		protected override void OnSaveState (ISerializer serializer, int flags)
		{
			serializer.WriteBoolean(_isEditMode);
			serializer.WriteBoolean(isEditOwnedBagsMode);
			serializer.WriteSerializableList(oldItemList, flags);
			serializer.WriteSerializableList(oldCartList, flags);
		}

		/// <summary>
		/// Assigns the backing field directly, so restoring neither retakes the snapshot nor
		/// touches the cache.
		/// </summary>
		protected override void OnRestoreState (IDeserializer deserializer)
		{
			_isEditMode = deserializer.ReadBoolean ();
			isEditOwnedBagsMode = deserializer.ReadBoolean ();
			oldItemList = deserializer.ReadDeserializableList<ScannedItem>();
			oldCartList = deserializer.ReadDeserializableList<Cart>();
		}

		public override void Clear ()
		{
			base.Clear ();
			isEditOwnedBagsMode = false;
			_isEditMode = false;
			oldItemList = null;
			oldCartList = null;
		}
	}
}
