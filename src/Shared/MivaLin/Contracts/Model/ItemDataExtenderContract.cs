/*
 * Typed extension record for an item with a nullable id; ItemContract keeps a list of these.
 */
namespace Shared.MivaLin.Contracts.Model{
public class ItemDataExtenderContract {
	public long? id { get; set; }
	public string type {get;set;}

	public ItemDataExtenderContract() { }

		public ItemDataExtenderContract(long? id, string type) {
			this.id = id;
			this.type = type;
		}
	}
}
