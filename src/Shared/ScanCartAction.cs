namespace Shared
{
    /// <summary>
    /// Each value tells how a scanned cart combines with the order's current cart and items.
    /// </summary>
    public enum ScanCartAction
    {
        /**
         * Remove the current Cart (if exists) and establish the new one as the Order cart
         */
        Swap,

        /**
         * Validate and merge the new cart with the one already existing, ie. add the new items to the current list of scanned items
         */
        Add,

        /**
         * Validate and subtract all of the cart's items to the currently scanned items
         */
        Remove
    }
}
