/*
 * Reuses EwpsAndGuessViewModel as is; the subclass adds and overrides nothing.
 */
namespace Shared
{
    public class TableSmartEwpsAndGuessViewModel : EwpsAndGuessViewModel
    {
    }
}
