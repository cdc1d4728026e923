/*
 * Maps a data pattern value from the contract enum to the model enum through a single switch.
 * Callers must use the lowercase method name convert.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class DataPatternConverter
    {
        public DataPatternType convert(DataPatternContract dataPattern)
        {
            // Cart is the starting value, so ClientUnknown and any value not listed in the switch
            // both come out as Cart.
            var type = DataPatternType.Cart;

            switch (dataPattern)
            {
                case DataPatternContract.Cart:
                    type = DataPatternType.Cart;
                    break;
                case DataPatternContract.Item:
                    type = DataPatternType.Item;
                    break;
                case DataPatternContract.Order:
                    type = DataPatternType.Order;
                    break;
                case DataPatternContract.Wave:
                    type = DataPatternType.Wave;
                    break;
                case DataPatternContract.ClientUnknown:
                    type = DataPatternType.Cart;
                    break;
            }

            return type;
        }
    }
}
