/*
 * Agent contract whose Initialize takes order and department ids plus a price; results come back
 * through the SmartOrder/Shopper callback, and smartBarcode defaults to null.
 */
using System;
using com.mivalin.devices.api;

namespace MivaLin.ServiceAgent
{
    public interface IAddDepartmentItemServiceAgent : IServiceAgentBase
    {
        void Initialize(long orderId, long departmentId, double price, Shared.MivaLin.Model.BarcodeEntryMethod entryMethod,
                Action<Shared.SmartOrder, Shared.Shopper> order, SmartBarcode smartBarcode = null);
    }
}
