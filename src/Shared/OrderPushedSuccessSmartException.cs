namespace Shared
{
    public class OrderPushedSuccessSmartException : SmartException
    {
        /// <summary>
        /// Info level: the order was pushed.
        /// </summary>
        public OrderPushedSuccessSmartException() : base(OrderPushedSuccessExceptionCode, ExceptionLevel.Info) { }
    }
}
