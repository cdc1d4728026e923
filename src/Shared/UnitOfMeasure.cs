/*
 * Three units, Gr 0, Kg 1 and Lb 2, with no conversion factors attached.
 */
namespace Shared
{
    public enum UnitOfMeasure
    {
        Gr,
        Kg,
        Lb
    }
}
