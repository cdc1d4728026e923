using Shared;

namespace MivaLin.ServiceAgent
{
    /// <summary>
    /// Warning codes some agents turn into warnings that carry the response's order or items.
    /// </summary>
    public static class ErrorCode
    {
        public const int LINKED_ITEM = SmartException.LinkedItemExceptionCode;
        /// <summary>
        /// The scanned cart already belongs to this shopper's live order, which comes back with it.
        /// </summary>
        public const int SCAN_CART_IN_USE = SmartException.OrderWithoutCartExceptionCode;
        public const int INVALID_CART = SmartException.InalidCartBarcodeExceptionCode;
        public const int INVALID_CART_KNOWN_EMPTY = SmartException.CartZeroWeightExceptioncode;
        public const int INVALID_CART_EMPTY_NO_MORE_ITEMS = SmartException.CartWasNotPlacedOnScaleExceptionCode;
        public const int INVALID_CART_ASSOCIATED_WITH_ORDER = SmartException.CartAlreadyExistsExceptionCode;
    }
}
