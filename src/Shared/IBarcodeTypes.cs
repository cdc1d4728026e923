/*
 * Supplies barcode type lists grouped by use: all types, member card, items, cart, wave and
 * payment tower. Each group has its own getter.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared.MivaLin;

namespace Shared
{
	public interface IBarcodeTypes
	{
		List<BarcodeType> getAll();
		List<BarcodeType> getMemberCard();
		List<BarcodeType> getItems();
		List<BarcodeType> getCart();
		List<BarcodeType> getWave();
		List<BarcodeType> getPaymentTower();
	}

}
