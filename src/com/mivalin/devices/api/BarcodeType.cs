/*
 * Barcode symbologies that IScanner.SetTypes and the Android scanner manager accept as lists. ALL
 * is one member among them.
 */
namespace com.mivalin.devices.api
{
    public enum BarcodeType
    {
        Code128,
        DataMatrix,
        DataBar14,
        DataBarExpanded,
        DataBarLimited,
        EAN13,
        EAN8,
        ITF,
        QR,
        UPCA,
        UPCE,
        Pdf417,
        ALL
    }
}
