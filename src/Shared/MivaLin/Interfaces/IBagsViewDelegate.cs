/*
 * Refreshes either the whole table or a single row given its int index.
 */
using Shared;

namespace Shared.MivaLin.Interfaces
{
    public interface IBagsViewDelegate
    {
        void refreshTable();

        void refreshRow(int row);
    }
}
