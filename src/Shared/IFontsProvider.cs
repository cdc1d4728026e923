/*
 * Returns the names of the bold font and the regular font.
 */
namespace Shared
{
	public interface IFontsProvider
	{
		string GetBoldFontName();
		string GetRegularFontName();
	}
}
