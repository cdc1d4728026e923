/*
 * Four submenu values, ScanOrder at 0 through Alphabetically at 3.
 */
namespace Shared
{
    public enum ProductsFloatingSubmenuType
    {
        ScanOrder,
        Reliability,
        Price,
        Alphabetically
    }
}
