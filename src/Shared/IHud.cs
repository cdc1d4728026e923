/*
 * HUD contract: show it with an optional title, hide it, set its title, and set a timeout in
 * seconds.
 */
namespace Shared
{
	public interface IHud
	{
		void Show(string title="");
		void Hide();
		void SetTitle(string title);

		int SecondsForTimeOut { get; set; }
	}
}
