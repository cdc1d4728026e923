/*
 * Carries the outcome of one intervention on an order: whether it was triggered, whether approval
 * is needed and was given, by whom, with a message, arguments and the scanned items involved.
 * OrderHeaderTypeContract and SmartOrderContract hold lists of these.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
	public class AbstractInterventionResultContract
	{
		public long id { get; set; }
		public string name { get; set; }
		public bool approved { get; set; }
		public string approverId { get; set; }
		public string message { get; set; }
		public long orderId { get; set; }
		public List<ScannedItemContract> scannedItems { get; set; }
		public string arguments { get; set; }
		public bool approvalRequired { get; set; }
		public bool triggered { get; set; }

		public AbstractInterventionResultContract() { }

		/// <summary>
		/// Copies each argument to the property of the same name without checks; scannedItems keeps
		/// the caller's list reference.
		/// </summary>
		public AbstractInterventionResultContract(long id, string name, bool approved, string approverId, string message, long orderId, List<ScannedItemContract> scannedItems, string arguments, bool approvalRequired, bool triggered) {
			this.id = id;
			this.name = name;
			this.approved = approved;
			this.approverId = approverId;
			this.message = message;
			this.orderId= orderId;
			this.scannedItems = scannedItems;
			this.arguments = arguments;
			this.approvalRequired= approvalRequired;
			this.triggered= triggered;
		}

	}
}
