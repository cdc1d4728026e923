/*
 * Converts smart scale contracts into SmartBox objects; the nested scale goes to a ScaleConverter
 * that the constructor creates once.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SmartScaleConverter
    {
        ScaleConverter scaleConverter;

        public SmartScaleConverter()
        {
            scaleConverter = new ScaleConverter();
        }

        public List<SmartBox> Convert(List<SmartScaleContract> smartScaleContracts)
        {
            // A null list gives null, and null entries are dropped, the same way as in
            // ScaleConverter's list overload.
            if (smartScaleContracts == null)
                return null;

            List<SmartBox> smartScales = new List<SmartBox>();
            foreach (var smartScaleContract in smartScaleContracts)
            {
                SmartBox newSmartScale = Convert(smartScaleContract);
                if (newSmartScale != null)
                {
                    smartScales.Add(newSmartScale);
                }
            }
            return smartScales;
        }

        public SmartBox Convert(SmartScaleContract smartScaleContract)
        {
            if (smartScaleContract == null)
                return null;

            // Id, online flag and description are copied directly; a null scale contract becomes a
            // null Scale inside the SmartBox, and the box itself is still kept.
            return new SmartBox(smartScaleContract.id, smartScaleContract.online, 
                                       scaleConverter.Convert(smartScaleContract.scale), smartScaleContract.description);
        }
    }
}
