/*
 * Turns scale contracts into Scale objects built from id, last weight, max weight, min weight and
 * error, in that argument order.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScaleConverter
    {
        public List<Scale> Convert(List<ScaleContract> scaleContracts)
        {
            // A null list gives null; null entries are skipped, so the output can be shorter than
            // the input.
            if (scaleContracts == null)
                return null;

            List<Scale> scales = new List<Scale>();
            foreach (var scaleContract in scaleContracts)
            {
                Scale newScale = Convert(scaleContract);
                if (newScale != null)
                {
                    scales.Add(newScale);
                }
            }
            return scales;
        }

        public Scale Convert(ScaleContract scaleContract)
        {
            if (scaleContract == null)
                return null;

            // Values are copied as they are; nothing checks that lastWeight lies between minWeight
            // and maxWeight.
            return new Scale(scaleContract.id, scaleContract.lastWeight, scaleContract.maxWeight,
                             scaleContract.minWeight, scaleContract.error);
        }
    }
}
