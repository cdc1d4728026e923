/*
 * Lighter scanned line that carries barcode, quantity, entry method and type, with only a
 * SimpleItemContract reference for the item.
 */
namespace Shared.MivaLin.Contracts.Model{
public class SimpleScannedItemContract {
    public string scannedBarcode {get; set;}
    public int quantity {get; set;}
    /// <summary>
    /// Starts as null, so a line can be sent by barcode alone. Because ItemContract derives from
    /// SimpleItemContract, a full item also fits here.
    /// </summary>
    public SimpleItemContract item {get; set;} = null;
    public BarcodeEntryMethodContract entryMethod {get; set;}
    public ScannedItemTypeContract type { get; set; }

    public SimpleScannedItemContract() {}

    public SimpleScannedItemContract(string scannedBarcode, int quantity, SimpleItemContract item, BarcodeEntryMethodContract entryMethodContract, ScannedItemTypeContract type) {
        this.scannedBarcode = scannedBarcode;
        this.quantity = quantity;
        this.item = item;
        entryMethod = entryMethodContract;
        this.type = type;
    }
}
}
