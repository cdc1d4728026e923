namespace Shared
{
    public class OrderLiveSmartException : SmartWarning
    {
        /// <summary>
        /// A cart was scanned while an order is already live.
        /// </summary>
        public OrderLiveSmartException() : base(OrderLiveExceptionCode, ExceptionLevel.Warning) { }
    }
}
