/*
 * Lets an admin rescan every item of the loaded order, tracking per item how many units were
 * confirmed in adminVerificationQuantity. A scanned barcode is parsed and matched against each
 * item's scanned barcode, catalog barcode, item id, additional identifiers and linked barcodes.
 * The first matching item that still needs units is credited. After each scan the list is
 * re-sorted and checked; once every quantity is confirmed, a success alert is shown once and the
 * completion flag is kept in the view model attributes. Linked barcodes are requested when the
 * view is created and read through the shared linked-barcodes inspector.
 */
using System;
using Xamarin.Android.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Collections.Generic;
using Android.OS;
using MvvmCross.ViewModels;
using System.Linq;
using com.mivalin.devices.api;

namespace Shared {

public class AdminOrderRescanViewModel : AdminMenuViewModel {

	private List<ScannedItem> adminScannedItems = new List<ScannedItem>();
	/// <summary>
	/// Attribute key for isRescanCompleted; the flag is restored as false when the key is absent.
	/// </summary>
	private static readonly String IS_RESCAN_COMPLETE_ATTR = "rescanComplete";

	/// <summary>
	/// Set once every item is fully confirmed; it stops the success alert from repeating and keeps
	/// the scanner from being resumed after a scan.
	/// </summary>
	private bool isRescanCompleted;

	public override void OnViewCreate() {
		base.OnViewCreate();
		ExecuteGetLinkedBarcodesActionHandler();
	}
	public override void OnViewStart() {
		base.OnViewStart();
		updateView();
	}

	public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator) {
		base.WriteViewModelAttributes(viewModelAttributesMediator);
		viewModelAttributesMediator.PutBoolean(IS_RESCAN_COMPLETE_ATTR, isRescanCompleted);
	}

	//VIEW STATE
	public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator) {
		base.ReadViewModelAttributes(viewModelAttributesMediator);
		isRescanCompleted = viewModelAttributesMediator.GetBoolean(IS_RESCAN_COMPLETE_ATTR, false);
	}

	public bool IsRescanCompleted() {
		return isRescanCompleted;
	}

	private void ExecuteGetLinkedBarcodesActionHandler() {
		IGetLinkedItemBarcodesActionHandler linkedBarcodesActionHandler = SmartResolver.GetInstance<IGetLinkedItemBarcodesActionHandler>();
		if (linkedBarcodesActionHandler == null) {
			return;
		}

		linkedBarcodesActionHandler.Initialize(GetSmartOrder().id);
		// Runs with a hud and no completion callback; if no handler is registered, the request is
		// skipped.
		ExecuteActionHandlerAsync(linkedBarcodesActionHandler, true, null);

	}

	private void updateView() {
		_orderId = "" + GetSmartOrder().id;
		_count = GetSmartOrder().totalItems;
		List<ScannedItem> sortedList = new List<ScannedItem>(GetSmartOrder().items);
		// Sorts by price descending and then reverses, giving ascending price, e.g. prices 5, 2, 9
		// sort to 9, 5, 2 and reverse to 2, 5, 9.
		sortedList.Sort((x , y) => y.price.CompareTo(x.price));
		sortedList.Reverse();
		int i = 0;
		foreach(ScannedItem scannedItem in sortedList) {
			// pos follows the ascending order starting at 0; the list holds the order's own item
			// objects, so pos and the confirmation below change the order itself.
			scannedItem.pos = i++;
			// Items flagged isOwn count as confirmed without being scanned.
			if (scannedItem.item.isOwn) 
				scannedItem.adminVerificationQuantity = scannedItem.quantity;
		}
		adminScannedItems = new List<ScannedItem>(sortedList);
		RaiseAllPropertiesChanged();

		// Order Done?
		checkScanStatus();
	}

	/// <summary>
	/// Any item whose confirmed count differs from its quantity clears the flag; when all match,
	/// the alert fires only on the change from incomplete to complete, and an order with no items
	/// counts as complete straight away.
	/// </summary>
	private void checkScanStatus() {
		bool closeButtonEnabled = true;
		foreach(ScannedItem scannedItem in GetSmartOrder().items) {
			if (scannedItem.quantity != scannedItem.adminVerificationQuantity) {
				closeButtonEnabled = false;
				isRescanCompleted = false;
				break;
			}
		}

		if (closeButtonEnabled && !isRescanCompleted) {
			SmartPopup.Instance.Alert(new AllItemsReScannedSuccessSmartException());
			isRescanCompleted = true;
		}
	}

	public List<ScannedItem> ScannedItems {
		get {
			return adminScannedItems;
		}
		set {
			adminScannedItems = value;
			RaisePropertyChanged(() => ScannedItems);
		}
	}

	/// <summary>
	/// Handles one scan: credits the first open matching item, otherwise reports the barcode as
	/// already scanned or not found, then refreshes and resumes the scanner unless the rescan is
	/// complete.
	/// </summary>
	public void handleItemScanned(SmartBarcode barcode) {
		String barcodeData = barcode.Data;
		Dictionary<String, String> parsedBarcode = SmartResolver.GetInstance<IItemBarcoderUtil>().parseBarcode(barcodeData);
		String weight = null;
		// When the parser recognises the barcode, its Code part replaces the raw data for matching
		// and its Weight part is compared below.
		if (parsedBarcode != null) {
			weight = parsedBarcode.GetValueOrDefault("Weight");
			barcodeData = parsedBarcode.GetValueOrDefault("Code");
		}

		bool found = false;
		int alreadyScannedCounter = 0;
		SmartOrder order = GetSmartOrder();
		// Only items with units still unconfirmed are candidates, and they are snapshotted with
		// ToList before any quantity changes.
		foreach(ScannedItem scannedItem in Enumerable.ToList(order.items.Where(si => si.adminVerificationQuantity < si.quantity))){
			if (isScannedItemContainsBarcode(scannedItem, barcodeData)) {
				if (weight != null) {
					// The weight text divided by 1000 must equal the item weight exactly, e.g.
					// "1250" gives 1.25; a different weight skips to the next candidate.
					double scannedWeight = (Double.Parse(weight) / 1000d);
					if (scannedItem.weight != scannedWeight) {
						continue;
					}
				}

				if (scannedItem.quantity == scannedItem.adminVerificationQuantity) {
					if (scannedItem.type == ScannedItemType.WEIGHTED) {
						alreadyScannedCounter = 0;
						foreach(ScannedItem item in order.items) {
							if (item.scannedBarcode == scannedItem.scannedBarcode)
								alreadyScannedCounter += 1;
						}
						if (alreadyScannedCounter > 0) {
							continue;
						}
					} else if (scannedItemIsLinkedItemOf(scannedItem, barcodeData)) {
						alreadyScannedCounter += 1;
						continue;
					} else {
						SmartPopup.Instance.Alert(new ItemAlreadyScannedSmartException());
					}
				} else if (scannedItem.type == ScannedItemType.FIXED_QUANTITY) {
					scannedItem.adminVerificationQuantity = scannedItem.quantity;
				} else {
					scannedItem.adminVerificationQuantity++;
				}

				// Stops after the first credited item, so one scan never confirms two items.
				found = true;
				break;
			}
		}
		// With no credited candidate, any item in the order that matches the barcode, including
		// one skipped for its weight, triggers the already-scanned alert; otherwise the not-found
		// alert is shown.
		if (!found) {
			foreach(ScannedItem scannedItem in order.items) {
				if (isScannedItemContainsBarcode(scannedItem, barcodeData)) {
					alreadyScannedCounter += 1;
					break;
				}
			}
			if (alreadyScannedCounter > 0) {
				SmartPopup.Instance.Alert(new ItemAlreadyScannedSmartException());
			} else {
				SmartPopup.Instance.Alert(new AdminItemNotFoundSmartException());
			}
		}
		// Re-sorting and the completion check run after every scan, whether or not it matched.
		updateView();
			if (!isRescanCompleted)
				SmartResolver.GetInstance<IScannerManager>().Resume(true);
	}

	/// <summary>
	/// Trims the scan once, then tries the direct matches before the linked-barcode table.
	/// </summary>
	private bool isScannedItemContainsBarcode(ScannedItem scannedItem, String barcodeData) {

		String barcodeDataTrimmed = barcodeData.Trim();
		if (findAllBarcodes(scannedItem, barcodeDataTrimmed)) {
			return true;
		}
		if (scannedItemIsLinkedItemOf(scannedItem, barcodeDataTrimmed)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Checks in this order: the exact scanned barcode, the catalog barcode raw or after stripCode,
	/// the item id, the additional identifiers, and finally the scanned barcode with leading zeros
	/// ignored, e.g. "000123" matches "123".
	/// </summary>
	private bool findAllBarcodes(ScannedItem scannedItem, String barcodeData) {
		if (scannedItem.scannedBarcode.Equals(barcodeData)) {
			return true;
		}

		//this is in case the item returned has barcode
		if (scannedItem.item.barcode != null) {

			if (scannedItem.item.barcode.Equals(barcodeData) || scannedItem.item.barcode.Equals(stripCode(barcodeData))) {
				return true;
			}
		}

		//in case it was a plu barcode
		if (findByItemId(barcodeData, scannedItem.item)) {
			return true;
		}

		if (foundInAdditionalBarcodes(barcodeData, scannedItem.item.additionalIdentifiers)) {
			return true;
		}

		if (barcodeData.TrimStart('0').Equals(scannedItem.scannedBarcode.TrimStart('0'))) {
			return true;
		}
		return false;
	}

	private bool foundInAdditionalBarcodes(String barcode, List<ItemIdentifier> additionalIdentifiers) {
		foreach(ItemIdentifier identifier in additionalIdentifiers) {
			if (identifier.code.Equals(barcode)) {
				return true;
			}
		}
		return false;
	}

	private bool findByItemId(String barcode, Item item) {
		return item.id.Equals(barcode);
	}

	private String stripCode(String barcode) {
		// Only barcodes starting with 7290 change: those four characters are dropped, then leading
		// zeros are removed while one digit is kept if all are zero, e.g. 72900012345 becomes
		// 12345 and 72900000 becomes 0.
		if (barcode.StartsWith("7290")) {
			barcode = barcode.Substring(4);
			//remove leading 0s
			barcode = System.Text.RegularExpressions.Regex.Replace(barcode, @"^0+(?!$)", "");
		}
		return barcode;
	}

	public override List<MenuComponent> getMenuComponents() {

		// Edits the list that adminComponents returns in place; Remove does nothing for an entry
		// that is not present.
		List<MenuComponent> components = adminComponents;
		//remove unnecessary components ot menu
		components.Remove(MenuComponent.AdminWaves);
		components.Remove(MenuComponent.Sampling);
		return components;
	}

	public void GoBack() {
		// Reset so that the success alert can show again on the next rescan.
		isRescanCompleted = false;
		SmartNavigator.Instance.Navigate<AdminOrderPageViewModel>();
	}

	/// <summary>
	/// True only when the inspector is registered, the map is non-empty and it has the barcode as a
	/// key.
	/// </summary>
	private bool foundInLinkedItemBarcodes(String barcode) {
		ILinkedItemBarcodesModelInspector linkedItemBarcodesModelInspector = SmartResolver.GetInstance<ILinkedItemBarcodesModelInspector>();
		Dictionary<String, String[]> linkedBarcodes = linkedItemBarcodesModelInspector != null ? linkedItemBarcodesModelInspector.linkedBarcodes : null;
		if (linkedBarcodes == null || linkedBarcodes.Count() == 0) {
			return false;
		}
		return linkedBarcodes.ContainsKey(barcode);
	}

	/// <summary>
	/// The map is keyed by an item's scanned barcode and lists the barcodes linked to it; the scan
	/// matches when it equals one of them exactly.
	/// </summary>
	private bool scannedItemIsLinkedItemOf(ScannedItem scannedItem, String scannedBarcode) {
		ILinkedItemBarcodesModelInspector linkedItemBarcodesModelInspector = SmartResolver.GetInstance<ILinkedItemBarcodesModelInspector>();
		if (linkedItemBarcodesModelInspector == null) {
			return false;
		}
		Dictionary<String, String[]> linkedBarcodes = linkedItemBarcodesModelInspector.linkedBarcodes;
		if (linkedBarcodes.ContainsKey(scannedItem.scannedBarcode)) {
			foreach(String linkedBarcode in linkedBarcodes[scannedItem.scannedBarcode]) {
				if (scannedBarcode.Equals(linkedBarcode)) {
					return true;
				}
			}
		}

		return false;
	}
}
}
