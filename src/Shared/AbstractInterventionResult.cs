/*
 * Carries one intervention outcome on an order: whether it was approved and by whom, the message,
 * the linked order id, the affected scanned items and free-form arguments. Serialize and
 * Deserialize stream the same ten fields in the same order, so the two must always change
 * together. Subclasses that add fields call the base first and append their own fields after it.
 * CompareTo is a hook that subclasses override to rank results.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
    public class AbstractInterventionResult : IComparable, ISerializable, IDeserializable<AbstractInterventionResult>
    {
		public string name { get; set; }
		public long id { get; set; }

		public bool approved { get; set; }
        public string approverId { get; set; }
        public string message { get; set; }
		public long orderId { get; set; }
        public List<ScannedItem> scannedItems { get; set; }
		public string arguments { get; set; }
		public bool approvalRequired { get; set; }

		public bool triggered { get; set; }

		/// <summary>
		/// Treats every pair of base results as equal. AgeRestrictionApprovalInterventionResult
		/// overrides this to rank by age.
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			return 0;
		}

		/// <summary>
		/// Leaves scannedItems and the strings null until properties are set or Deserialize fills
		/// them.
		/// </summary>
		public AbstractInterventionResult()
        {
        }

		public AbstractInterventionResult(long id, string name, bool approved, string approverId, string message, long orderId, List<ScannedItem> scannedItems, string arguments, bool approvalRequired, bool triggered)
        {
			this.id = id;
            this.name = name;
            this.approved = approved;
            this.approverId = approverId;
            this.message = message;
			this.orderId = orderId;
			this.scannedItems = scannedItems;
			this.arguments = arguments;
            this.approvalRequired = approvalRequired;
            this.triggered = triggered;
        }

		/// <summary>
		/// The field order here is the wire format that Deserialize reads back, so inserting or
		/// moving a write shifts every later read.
		/// </summary>
		public virtual void Serialize (ISerializer serializer, int flags)
        {
			serializer.WriteLong (id);
			serializer.WriteString (name);
			serializer.WriteBoolean(approved);
			serializer.WriteString (approverId);
			serializer.WriteString (message);
			serializer.WriteLong (orderId);

			serializer.WriteSerializableList<ScannedItem>(scannedItems, flags);
			serializer.WriteString (arguments);
			serializer.WriteBoolean (approvalRequired);

			serializer.WriteBoolean (triggered);
		}

		public virtual void Deserialize (IDeserializer deserializer)
        {
			id = deserializer.ReadLong ();
			name = deserializer.ReadString ();
			approved = deserializer.ReadBoolean();
			approverId = deserializer.ReadString ();
			message = deserializer.ReadString ();
			orderId = deserializer.ReadLong ();
			scannedItems = deserializer.ReadDeserializableList<ScannedItem>();
			arguments = deserializer.ReadString ();
			approvalRequired = deserializer.ReadBoolean ();

			triggered = deserializer.ReadBoolean ();
		}
    }
}
