namespace Shared
{
	public class OperatorBoxListViewModel : AdminMenuViewModel
	{

		public override System.Collections.Generic.List<MenuComponent> getMenuComponents()
		{
			return adminComponents;
		}
	}
}
