/*
 * Supplies fixed asset paths for the regular and bold OpenSans font files under fonts/.
 */
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class FontsProvider : IFontsProvider
    {
        public string GetRegularFontName()
        {
            return "fonts/OpenSans-Regular.ttf";
        }

        public string GetBoldFontName()
        {
            return "fonts/OpenSans-Bold.ttf";
        }
    }
}
