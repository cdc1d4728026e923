/*
 * Receives add and delete requests for a ScannedItem row and shows or hides a quantity spinner.
 */
namespace Shared
{
    public interface IAddRemoveButtonsDelegate
    {
        void Add(ScannedItem scannedItem, object sender);

        void Delete(ScannedItem scannedItem, bool shouldDeleteRow, object sender);

        void showQuantitySpinner(int position, object sender);

        void hideQuantitySpinner();
    }
}
