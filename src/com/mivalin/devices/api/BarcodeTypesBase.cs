/*
 * Lists which barcode symbologies are accepted for each kind of scan: items, member cards, carts,
 * waves and the payment tower, plus the full set. Every method is virtual so that a subclass can
 * narrow or widen a list. Each call returns a new list that the caller may change.
 */
using Shared;
using System.Collections.Generic;

namespace com.mivalin.devices.api
{
    public class BarcodeTypesBase : IBarcodeTypes
    {
        public virtual List<BarcodeType> getAll()
        {
            return new List<BarcodeType>
            {
                BarcodeType.DataBar14,
                BarcodeType.DataBarLimited,
                BarcodeType.DataBarExpanded,
                BarcodeType.DataMatrix,
                BarcodeType.Code128,
                BarcodeType.ITF,
                BarcodeType.EAN8,
                BarcodeType.EAN13,
                BarcodeType.QR,
                BarcodeType.UPCA,
                BarcodeType.UPCE,
                BarcodeType.Pdf417
            };
        }

        public virtual List<BarcodeType> getItems()
        {
            // The full set without QR and Pdf417.
            return new List<BarcodeType>
            {
                BarcodeType.DataBar14,
                BarcodeType.DataBarLimited,
                BarcodeType.DataBarExpanded,
                BarcodeType.DataMatrix,
                BarcodeType.Code128,
                BarcodeType.ITF,
                BarcodeType.EAN8,
                BarcodeType.EAN13,
                BarcodeType.UPCA,
                BarcodeType.UPCE
            };
        }

        public virtual List<BarcodeType> getMemberCard()
        {
            // Five of the item types; no two-dimensional symbology is accepted.
            return new List<BarcodeType>
            {
                BarcodeType.EAN8,
                BarcodeType.EAN13,
                BarcodeType.Code128,
                BarcodeType.DataBar14,
                BarcodeType.ITF
            };
        }

        public virtual List<BarcodeType> getCart()
        {
            // Carts and waves accept the same two two-dimensional symbologies, but in separate
            // lists, so changing one does not affect the other.
            return new List<BarcodeType>
            {
                BarcodeType.DataMatrix,
                BarcodeType.QR
            };
        }

        public virtual List<BarcodeType> getWave()
        {
            return new List<BarcodeType>
            {
                BarcodeType.DataMatrix,
                BarcodeType.QR
            };
        }
        
        public virtual List<BarcodeType> getPaymentTower()
        {
            // Payment tower codes are read as QR only.
            return new List<BarcodeType>
            {
                BarcodeType.QR
            };
        }
    }
}
