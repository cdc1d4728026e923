/*
 * Android-side payment tower setup type; it adds nothing to the shared base setup and only calls
 * its parameterless constructor.
 */
using com.mivalin.android.core;
using com.mivalin.android.payment.cashier;
using com.mivalin.android.payment.cashier.pendingOrder;
using com.mivalin.payment.PaymentTower.core;

namespace com.mivalin.android.payment.PaymentTower
{
    public class PaymentTowerAndroidSetup : PaymnetTowerBaseSetup
    {
        public PaymentTowerAndroidSetup
        (
        ) : base()
        {
        }
       
    }
}
