using System.Collections.Generic;

namespace Shared
{
	/// <summary>
	/// The barcodes linked to each barcode of the order the operator rescans, as
	/// GetLinkedItemBarcodesActionHandler fetched them.
	/// </summary>
	public class LinkedItemBarcodesModelInspector : BaseLifecycleModelInspector, ILinkedItemBarcodesModelInspector
	{
		public Dictionary<string, string[]> linkedBarcodes { get; set; } = new Dictionary<string, string[]>();

		public override void Clear()
		{
			base.Clear();
			linkedBarcodes = new Dictionary<string, string[]>();
		}

		protected override void OnSaveState(ISerializer serializer, int flags)
		{
			serializer.WriteStringArrayDictionary(linkedBarcodes);
		}

		protected override void OnRestoreState(IDeserializer deserializer)
		{
			linkedBarcodes = deserializer.ReadStringArrayDictionary();
		}
	}
}
