namespace Shared
{
    public class OrderWithoutCartSmartException : SmartException
    {
        /// <summary>
        /// An order must keep at least one cart.
        /// </summary>
        public OrderWithoutCartSmartException() : base(OrderWithoutCartExceptionCode, ExceptionLevel.Error) { }
    }
}
