namespace Shared.MivaLin.Contracts.Model
{
    /// <summary>
    /// Aggregation of store and order counter
    /// </summary>
    public class StoreActivityContract
    {
        public StoreContract store { get; set; }
        public OrderCounterContract orderCounter { get; set; }
    }
}
