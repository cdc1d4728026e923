/*
 * Service agent contract: Initialize takes a base URL and a barcode, and its callback receives a
 * string result.
 */
using System;

namespace MivaLin.ServiceAgent
{
    public interface IItemImageServiceAgent : IServiceAgentBase
    {
        void Initialize(String baseUrl, String barcode, Action<String>callbackAction);
    }
}
