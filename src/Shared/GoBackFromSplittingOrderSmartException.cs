namespace Shared
{
    public class GoBackFromSplittingOrderSmartException : SmartException
    {
        /// <summary>
        /// Approve level: the user confirms before leaving the split.
        /// </summary>
        public GoBackFromSplittingOrderSmartException() : base(GoBackFromSplittingOrderExceptionCode, ExceptionLevel.Approve) { }
    }
}
