/*
 * Model inspector for the wave-cart screen: SetCart supplies the cart; current cart weight and
 * scanned wave weight each have a settable number plus a display string; and flags record whether
 * a wave was scanned and whether a cart type is already chosen.
 */
using com.mivalin.devices.api;
using Shared;
using System;


namespace com.mivalin.Sampling.core
{
	public interface ISamplingScanCartModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner {

        void SetCart(Cart cart);

        String cartId { get; }

        Double currentCartWeight { get; set; }
        String currentCartWeightStr { get; }

        Boolean didScanWave { get; set; }
        
        Double scannedWaveWeight { get; set; }
        String scannedWaveWeightStr { get; }

        Boolean didChooseCartType {get;}

	}
}
