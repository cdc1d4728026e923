/*
 * Says whether a guessed item is to be added or removed.
 */
namespace Shared
{
    public enum GuessedItemAction
    {
        Add, Remove
    }
}
