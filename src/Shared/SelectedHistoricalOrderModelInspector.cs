/*
 * Tracks the historical order selected for viewing: its id, the invoice file and image bytes, and
 * two invoice display flags. Every property set raises a change notification, even when the value
 * is unchanged. State is saved and restored through the base lifecycle hooks, always as the id,
 * then the two flags, then the file and image bytes. Clear resets the backing fields directly, so
 * it raises no notifications for these properties.
 */
using System.Linq.Expressions;

namespace Shared
{
    public class SelectedHistoricalOrderModelInspector : BaseLifecycleModelInspector, ISelectedHistoricalOrderModelInspector
    {
        private long _orderId;

        public long OrderId
        {
            get {
                return _orderId;
            }


            set {
                _orderId = value;
                RaisePropertyChanged(() => OrderId);
            }
        }

        private byte[] _invoiceFile;

        public byte[] InvoiceFile
        {
            get
            {
                return _invoiceFile;
            }


            set
            {
                _invoiceFile = value;
                RaisePropertyChanged(() => InvoiceFile);
            }
        }

        private byte[] _invoiceImage;

        public byte[] InvoiceImage
        {
            get
            {
                return _invoiceImage;
            }


            set
            {
                _invoiceImage = value;
                RaisePropertyChanged(() => InvoiceImage);
            }
        }

        private bool _usingRegularInvoice;

        public bool UsingRegularInvoice
        {
            get
            {
                return _usingRegularInvoice;
            }

            set
            {
                _usingRegularInvoice = value;
                RaisePropertyChanged(() => UsingRegularInvoice);
            }
        }

        private bool _switchInvoiceEnabled;

        public bool SwitchInvoiceEnabled
        {
            get
            {
                return _switchInvoiceEnabled;
            }


            set
            {
                _switchInvoiceEnabled = value;
                RaisePropertyChanged(() => SwitchInvoiceEnabled);
            }
        }

        public override void Clear()
        {
            // The base state is cleared before this class resets its own fields.
            base.Clear();
            // Writing the fields instead of the properties skips the change notifications.
            _orderId = 0;
            _invoiceFile = null;
            _invoiceImage = null;
            _usingRegularInvoice = false;
            _switchInvoiceEnabled = false;
        }
        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            // The write order differs from the declaration order and must stay identical to
            // OnRestoreState.
            serializer.WriteLong(_orderId);
            serializer.WriteBoolean(_usingRegularInvoice);
            serializer.WriteBoolean(_switchInvoiceEnabled);
            serializer.WriteByteArray(_invoiceFile);
            serializer.WriteByteArray(_invoiceImage);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _orderId = deserializer.ReadLong();
            _usingRegularInvoice = deserializer.ReadBoolean();
            _switchInvoiceEnabled = deserializer.ReadBoolean();
            // The byte arrays are read after both booleans, matching how they were written.
            _invoiceFile = deserializer.ReadByteArray();
            _invoiceImage = deserializer.ReadByteArray();
        }

    }
}
