/*
 * EnterOrder 0 and EditOrder 1, matching AdminActionContract's Enter and Edit by position.
 */
namespace Shared.MivaLin.Model.Store
{
    public enum AdminAction
    {
        EnterOrder,
        EditOrder
    }
}
