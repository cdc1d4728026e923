/*
 * Maps items to a Reliability value: the learned reliability becomes NONE when there is no weight
 * signature, and weighted scanned items always map to WEIGHTED.
 */
namespace Shared.MivaLin.Views.Converters
{
    public class ReliabilityConverter
    {
        public Reliability ConvertLearnedReliability(Item item)
        {
            return item.weightSignature?.learnedReliability ?? Reliability.NONE;
        }

        public Reliability ConvertReliability(ScannedItem item)
        {
            return item.type != ScannedItemType.WEIGHTED ? item.reliability.GetValueOrDefault() : Reliability.WEIGHTED;
        }
    }
}
