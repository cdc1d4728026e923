/*
 * Holds a customer card contract, a JSON string and a uuid, all settable, and can clear them.
 */
using MvvmCross;
using System;

namespace Shared
{
    public interface ICustomerCardDataModelInspector
    {
        CustomerCardContract customerCardContract { get; set; }
        String customerCardContractJson { get; set; }
        String uuid { get; set; }
        void clear();
    }
}
