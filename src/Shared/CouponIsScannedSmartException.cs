/*
 * SmartException raised at Error level with the coupon-is-scanned code.
 */
namespace Shared
{
    public class CouponIsScannedSmartException : SmartException
    {
        public CouponIsScannedSmartException() : base(CouponIsScannedExceptionCode, ExceptionLevel.Error) { }
    }
}
