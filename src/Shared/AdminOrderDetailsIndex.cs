/*
 * Indexes the three admin order detail sections: status, intervention, products.
 */
namespace Shared
{
    public enum AdminOrderDetailsIndex
    {
        Status, Intervention, Products
    }
}
