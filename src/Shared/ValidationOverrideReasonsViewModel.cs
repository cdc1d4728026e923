/*
 * Runs the screen where the operator picks a validation-override reason for the current order. It
 * reads the order id when the view is created and records row clicks in the shared reasons
 * inspector. Only after a reason has been chosen does it send the override. Success shows a popup
 * and then returns to operator navigation. Unapproved interventions lead to a confirm popup that
 * runs approveAction.
 */
using System.Collections.Generic;

namespace Shared
{
    public class ValidationOverrideReasonsViewModel : MenuViewModel
    {
        public IValidationOverrideReasonsListModelInspector reasonsModelInspector { get; private set; }

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            reasonsModelInspector = SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>();
            reasonsModelInspector.Initialize();
            // The selection flag is reset on every view creation, so GoNext stays blocked until a
            // row is clicked.
            reasonsModelInspector.UserSelectedReason = false;
            OrderId = GetSmartOrder().id.ToString() ?? "";
        }

        public void OnRowClicked(int position)
        {
			reasonsModelInspector.reasonSelected(position);
        }

        public void GoBack()
        {
            reasonsModelInspector.Clear();
            SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
        }

        public void GoNext()
        {
            // Both checks must pass. A reason has to be clicked, and SelectedReason must not be
            // null.
            if (!reasonsModelInspector.UserSelectedReason
                || reasonsModelInspector.SelectedReason == null) return;
            
            long orderId;
            // If OrderId does not parse, orderId stays 0 and is still sent.
            long.TryParse(OrderId, out orderId);

            ExecuteValidationOverrideActionHandler(validationOverrideCallback, orderId, GetUserLifecycleManager().GetOpertorId().Value, reasonsModelInspector.SelectedReason);
        }

		protected override void validationOverrideCallback(ActionHandlerOutcome outcome)
		{
			if (outcome == ActionHandlerOutcome.OrderPushedSuccesfully){
				
                // The reasons are cleared and navigation happens only when the success popup is
                // dismissed.
                SmartPopup.Instance.Alert(new OrderPushedSuccessSmartException(), null,
				() =>
				{	
                    reasonsModelInspector.Clear();
	                SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
				});
			}
            else if (outcome == ActionHandlerOutcome.UnapprovedInterventions)
            {
                SmartException exception = new SmartException(SmartException.UnapprovedInterventionExcpetionCode, ExceptionLevel.Approve);
                exception.okText = LanguageUtils.LocalizedString("goToIntervention");
                // approveAction is the callback run from the confirm popup. Outcomes other than
                // these two are not handled here.
                SmartPopup.Instance.Confirm(exception, null, approveAction);
            }
		}

        public override List<MenuComponent> getMenuComponents()
        {
            // This screen shows no menu components.
            return null;
        }
    }
}
