namespace Shared
{
    public class OrderPushedExcpetion : SmartException
    {
        /// <summary>
        /// The order was already pushed, so it can no longer be changed.
        /// </summary>
        public OrderPushedExcpetion() : base(OrderPushedExcpetionCode, ExceptionLevel.Error) { }
    }
}
