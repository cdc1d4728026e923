/*
 * Action handler contract whose Initialize takes no arguments.
 */
namespace Shared
{
	public interface IGetDepartmentsActionHandler : IActionHandlerBase
	{
		void Initialize();
	}
}
