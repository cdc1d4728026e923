/*
 * String-result action handler contract configured with an item id.
 */
namespace Shared
{
    public interface IGetItemImageUrlActionHandler : IActionHandlerStringBase
	{
		void Initialize(string itemId);
	}
}
