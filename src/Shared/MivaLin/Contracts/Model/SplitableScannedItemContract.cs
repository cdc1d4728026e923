/*
 * Models a scanned item to be split, with a barcode, a quantity and polymorphic extender records.
 * The type field of each extender selects its subclass through JsonSubtypes.
 */
using Newtonsoft.Json;
using JsonSubTypes;
using System.Collections.Generic; 

namespace Shared.MivaLin.Contracts.Model
{
	public class SplitableScannedItemContract
	{
		public string barcode { get; private set; }
		public int quantity { get; private set; }
		public List<AbstractDataExtendedTypeContract<SplitableScannedItemContract>> dataExtenderTypes { 
			get; private set;
		}

		public SplitableScannedItemContract() { }

		public SplitableScannedItemContract(string barcode, int quantity, List<AbstractDataExtendedTypeContract<SplitableScannedItemContract>> dataExtenderTypes) {
			this.barcode = barcode;
			this.quantity = quantity;
			this.dataExtenderTypes = dataExtenderTypes;
		}
	}

	/// <summary>
	/// On reading, JsonSubtypes picks the subclass named by the type value, so
	/// SplittedQuantityDataExtenderType yields SplittedQuantityDataExtenderTypeContract; each new
	/// subclass needs its own KnownSubType entry.
	/// </summary>
	[JsonConverter(typeof(JsonSubtypes), "type")]
	[JsonSubtypes.KnownSubType(typeof(SplittedQuantityDataExtenderTypeContract), "SplittedQuantityDataExtenderType")]
    public abstract class AbstractDataExtendedTypeContract<T>
    {
        public string type { get; }

        /// <summary>
        /// The virtual call runs the subclass override from inside this base constructor, so type
        /// already holds SplittedQuantityDataExtenderType before the subclass body runs. An
        /// override must return the same string as its KnownSubType entry.
        /// </summary>
        public AbstractDataExtendedTypeContract() {
			type = GetTypeName();
        }

		protected virtual string GetTypeName() { return "AbstractDataExtendedType"; }
    }

	public class SplittedQuantityDataExtenderTypeContract : AbstractDataExtendedTypeContract<SplitableScannedItemContract> {
		public int splittedQuantity { get; set; }

		public SplittedQuantityDataExtenderTypeContract() { }

		public SplittedQuantityDataExtenderTypeContract(int splittedQuantity) {
			this.splittedQuantity = splittedQuantity;
		}

		protected override string GetTypeName() { return "SplittedQuantityDataExtenderType"; }
	}
}
