/*
 * Wraps a single integer count, inProcess, with only a parameterless constructor.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class OrderCounterContract
    {
        public int inProcess { get; set; }

        public OrderCounterContract() { }
    }
}
