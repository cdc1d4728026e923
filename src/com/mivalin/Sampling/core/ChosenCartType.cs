/*
 * Cart kinds the wave-cart screen can pick; None means not picked yet.
 */
using Shared;
using com.mivalin.devices.api;

namespace com.mivalin.Sampling.core
{
    public enum ChosenCartType
    {
        None, Cart, basket
    }
}
