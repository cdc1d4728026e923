/*
 * One selectable reason with a display value, a selection flag, a priority and an id.
 */
namespace Shared.MivaLin.Contracts.Model {
	public class ReasonTypeContract {
		public string value { get; set; }
		public bool isSelected { get; set; }
		public int priority { get; set; }
		public int id { get; set; }

		public ReasonTypeContract() {

		}
	}
}
