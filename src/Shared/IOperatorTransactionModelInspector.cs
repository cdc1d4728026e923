namespace Shared
{
    /// <summary>
    /// Transaction state of an operator working on a shopper's order.
    /// </summary>
    public interface IOperatorTransactionModelInspector : ITransactionModelInspectorBase
    {
    }
}
