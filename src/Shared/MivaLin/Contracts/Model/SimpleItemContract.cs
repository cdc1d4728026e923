/*
 * Minimal item reference made of id and type; ItemContract extends it with full details.
 */
namespace Shared.MivaLin.Contracts.Model{
public class SimpleItemContract {
	public string id {get;set;}
	public string type { get; set; }

	public SimpleItemContract() { }

		public SimpleItemContract(string id, string type) {
			this.id = id;
			this.type = type;
		}
	}
}
