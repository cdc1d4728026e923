/*
 * Initialize takes a double star count, free text and the order id.
 */
namespace Shared
{
    public interface IShoppingExperienceActionHandler : IActionHandlerBase
    {
        void Initialize(double stars, string text, long orderId);
    }
}
