namespace Shared
{
    public class NoItemsInOrderSmartException : SmartException
    {
        /// <summary>
        /// The order has no items to go on with.
        /// </summary>
        public NoItemsInOrderSmartException() : base(OrderHasNoItemsExceptionCode, ExceptionLevel.Error) { }
    }
}
