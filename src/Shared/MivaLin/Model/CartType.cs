/*
 * Basket 0 and Trolley 1; unlike CartTypeContract it has no ClientUnknown.
 */
namespace Shared.MivaLin.Model
{
    public enum CartType
    {
        Basket,
        Trolley
    }
}
