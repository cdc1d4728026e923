/*
 * Manual barcode button set up with show, dismiss and confirm callbacks and optional department
 * item actions, and removed with Remove.
 */
using System;
using com.mivalin.devices.api;

namespace Shared {

    public interface IManualBarcodeButton {
        void Initialize(Action onShow, Action<Boolean> onDismiss, Action<SmartBarcode> onConfirm, DepartmentItemAction departmentItemActions = null);
        void Remove();
    }

}
