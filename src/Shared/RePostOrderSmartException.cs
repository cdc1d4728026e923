/*
 * Approve-level exception that passes "confirm" and "cancel" as extra base arguments.
 */
namespace Shared
{
    public class RePostOrderSmartException: SmartException
    {
        public RePostOrderSmartException() : base(RePostOrderExcpetionCode, ExceptionLevel.Approve, "confirm", "cancel") { }
    }
}
