/*
 * Order request for a department item with an explicit price; the barcode defaults to null, and
 * the quantity keeps the base default of 1.
 */
using com.mivalin.devices.scale.api;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Requests
{
    public class DepartmentItemRequest : ItemRequest
    {
        public long? departmentId { get; private set; }

        public string itemId { get; private set; }

        public double price { get; private set; }

        public DepartmentItemRequest(long orderId, string departmentName, double price, BarcodeEntryMethodContract entryMethod, string barcode = null) : base(orderId, barcode, entryMethod)
        {
            // The department name is stored in itemId, and departmentId stays null.
            this.itemId = departmentName;
            this.price = price;
        }

        /// <summary>
        /// Numeric form: this sets departmentId and leaves itemId null.
        /// </summary>
        public DepartmentItemRequest(long orderId, long departmentId, double price, BarcodeEntryMethodContract entryMethod, string barcode = null) : base(orderId, barcode, entryMethod)
        {
            this.departmentId = departmentId;
            this.price = price;
        }
    }
}
