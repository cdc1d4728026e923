/*
 * Action handler contract whose Initialize takes no arguments.
 */
namespace Shared {
    public interface ICalculateWeightActionHandler : IActionHandlerBase {
        void Initialize();
    }
}
