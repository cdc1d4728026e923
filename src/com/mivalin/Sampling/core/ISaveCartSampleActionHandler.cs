/*
 * Action-handler contract whose setup input is an array of Cart objects.
 */
using Shared;

namespace com.mivalin.Sampling.core
{
    public interface ISaveCartSampleActionHandler : IActionHandlerBase
    {
        void initialize(Cart[] carts);
    }
}
