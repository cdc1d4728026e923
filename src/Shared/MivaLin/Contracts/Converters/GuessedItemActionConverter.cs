/*
 * Maps the add/remove action of a guessed item between the contract and domain enums. Both
 * directions send anything unrecognised to Add.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class GuessedItemActionConverter
    {
        public GuessedItemAction Convert(GuessedItemActionContract cartTypeContract)
        {
            switch (cartTypeContract)
            {
                case GuessedItemActionContract.Add:
                    return GuessedItemAction.Add;
                case GuessedItemActionContract.Remove:
                    return GuessedItemAction.Remove;
                // Values other than Add or Remove default to Add rather than raising an error.
                default:
                    return GuessedItemAction.Add;
            }
        }

        public GuessedItemActionContract Convert(GuessedItemAction cartType)
        {
            switch (cartType)
            {
                case GuessedItemAction.Add:
                    return GuessedItemActionContract.Add;
                case GuessedItemAction.Remove:
                    return GuessedItemActionContract.Remove;
                // The same Add default is used outbound, so both directions treat an unknown
                // action as an addition.
                default:
                    return GuessedItemActionContract.Add;
            }
        }
    }
}
