/*
 * Loads the store list when the view is created, filters it with a case-insensitive name search,
 * and on selection records the store in the selected-store inspector and the session's
 * business-unit configuration before moving on through the store selection navigator.
 */
using System.Collections.Generic;
using System.Linq;
using Shared;

namespace com.mivalin.Sampling.core
{
	/// <summary>
	/// Lists the stores to sample in; the chosen store's configuration becomes the session's.
	/// </summary>
	public class SamplingStoreSelectionViewModel : AdminMenuViewModel
	{
		private List<Store> stores = new List<Store>();
		private bool _itemsChanged;

		public bool ItemsChanged
		{
			get => _itemsChanged;
			set { _itemsChanged = value; RaisePropertyChanged(() => ItemsChanged); }
		}

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			var handler = SmartResolver.GetInstance<IGetAllStoresActionHandler>();
			if (handler == null)
				return;
			// The callback replaces the whole list, and a null answer becomes an empty list, so
			// getStores and searchStore never see null.
			handler.initialize(list => stores = list ?? new List<Store>());
			// ItemsChanged is flipped rather than set, so every finished load raises a change
			// whatever its outcome.
			ExecuteActionHandlerAsync(handler, true, outcome => ItemsChanged = !ItemsChanged);
		}

		public List<Store> getStores()
		{
			return stores;
		}

		public List<Store> searchStore(string term)
		{
			if (string.IsNullOrEmpty(term))
				return stores;
			// Both sides are lowercased, so the term "cen" matches a store named "Central"; a
			// store with no name is compared as an empty name.
			return stores.Where(s => (s.name ?? "").ToLower().Contains(term.ToLower())).ToList();
		}

		public void storeSelected(Store store)
		{
			var selectedStore = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
			selectedStore.Initialize();
			selectedStore.StoreId = store.id;
			selectedStore.StoreName = store.name;
			SmartResolver.GetInstance<ISamplingLifecycleManager>().SetSelectedBUConfiguration(store.configuration);
			SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>().NavigateForeward();
		}

		public void goBack()
		{
			SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>().NavigateBack();
		}

		public override List<MenuComponent> getMenuComponents()
		{
			return adminComponents;
		}
	}
}
