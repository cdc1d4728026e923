/*
 * Scan-cart navigation bar variant whose back button follows the transaction lifecycle manager.
 * The button shows unless the manager asks for it to be hidden.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    public class OrderExistsScanCartTopNavBar : ScanCartTopNavBar
    {
        public override bool showBackButton()
        {
            var hideBackButton = SmartResolver.GetInstance<ITransactionLifecycleManager>().HideScanCartBackButton;
            return !hideBackButton;
        }
    }
}
