/*
 * Supplies the key of the payment tower finish title.
 */
namespace com.mivalin.payment.PaymentTower.core
{
    public interface IPaymentTowerViewDelegate
    {
        string GetFinishTitleKey();
    }
}
