namespace Shared
{
    public class OrderWithoutCartEditModeSmartException : SmartException
    {
        /// <summary>
        /// An order in edit mode must keep at least one cart.
        /// </summary>
        public OrderWithoutCartEditModeSmartException() : base(OrderWithoutCartEditModeExceptionCode, ExceptionLevel.Error) { }
    }
}
