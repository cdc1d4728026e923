/*
 * Action handler for a priced department sale on an order, given its inputs through Initialize
 * before the inherited ExecuteAsync runs.
 */
using System;
using com.mivalin.devices.api;

namespace Shared
{
    public interface IAddDepartmentItemActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, Department department, double price, MivaLin.Model.BarcodeEntryMethod entryMethod, System.Action<ActionHandlerOutcome> warningCallback, SmartBarcode smartBarcode = null);
    }
}
