using com.mivalin.android.core.sdk;

namespace com.mivalin.android.welvitec
{
	/// <summary>
	/// Reset-order confirm dialog with OK and cancel on swapped buttons; everything else is the
	/// plain confirm dialog.
	/// </summary>
	public class ResetOrderViewReversedButtons : ConfirmView, IResetOrderView
	{
		protected override bool shouldReverseButtonOrder()
		{
			return true;
		}
	}
}
