/*
 * Overrides an order's validation with an operator id and a reason, reusing the change-order
 * handling from its base class. Success stores the returned order, sets OrderPushedSuccesfully and
 * clears the reasons inspector. A PushOrderSmartWarning instead loads its reasons into that
 * inspector and asks for a reason choice.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class ValidationOverrideActionHandler : ChangeOrderActionHandler, IValidationOverrideActionHandler
	{
		private long orderId;
        private long operatorUserId;
        private ReasonType reason;
		
		public void Initialize(long orderId, long operatorUserId, ReasonType reason)
		{
			this.orderId = orderId;
			this.operatorUserId = operatorUserId;
            this.reason = reason;
		}
		
		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IValidationOverrideOrderServiceAgent>();
			serviceAgent.Initialize(orderId, operatorUserId, reason, successCallback);
			
			await ExecuteAsync(serviceAgent);
			
			return outcome;
		}

	    protected override void successCallback(SmartOrder order, Shopper shopper)
	    {
	        // The base callback runs first. The order is then set on the transaction manager
	        // again, and the outcome set here overrides any outcome the base set.
	        base.successCallback(order, shopper);

	        SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
			outcome = ActionHandlerOutcome.OrderPushedSuccesfully;
			// The reasons are cleared only after a successful push, so the list stays available
			// when a reason is still required.
			SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().Clear();
	    }

	    protected override void ReportWarning(SmartWarning smartWarning)
	    {
			 if(smartWarning is PushOrderSmartWarning)
			 {
					// Reasons from the warning replace the inspector's list. The base warning
					// reporting is skipped for this warning type.
					var pushOrderWarning = (PushOrderSmartWarning)smartWarning;
				 
					SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().Reasons = pushOrderWarning.Reasons;
          			outcome = ActionHandlerOutcome.OverrideReasonRequired;
			 }
		
			else{
				base.ReportWarning(smartWarning);	
			}
	    }

	    protected override void ReportError(SmartException smartException)
	    {
			// The outcome is set to UnapprovedInterventions, and base.ReportError still runs
			// afterward. If the base also writes outcome, its value is the one that stays.
			if(smartException.code == SmartException.UnapprovedInterventionExcpetionCode){
				outcome = ActionHandlerOutcome.UnapprovedInterventions;
			}
			
	        base.ReportError(smartException);
	    }
				
	}
	
}
