/*
 * Extra identifier for an item as an id and code pair, held in ItemContract.additionalIdentifiers.
 */
namespace Shared.MivaLin.Contracts.Model{
public class ItemIdentifierContract {
		public string id { get; set; }
		public string code { get; set; }

		public ItemIdentifierContract() {}

		public ItemIdentifierContract(string id, string code) {
			this.id = id;
			this.code = code;
		}
}
}
