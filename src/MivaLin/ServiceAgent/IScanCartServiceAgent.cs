/*
 * Service agent contract: Initialize takes a SmartBarcode from the devices API and a
 * ScanCartAction, and its callback receives the SmartOrder and its Shopper.
 */
using com.mivalin.android.core.sdk;
using Shared;
using System;

namespace MivaLin.ServiceAgent
{

    public interface IScanCartServiceAgent : IServiceAgentBase
    {
        void Initialize(com.mivalin.devices.api.SmartBarcode barcode, ScanCartAction action, Action<SmartOrder, Shopper> callbackAction);
    }
}
