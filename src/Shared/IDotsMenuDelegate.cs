/*
 * Supplies the components for a dots menu and, for each component, answers whether to act on it
 * and reports a click with a boolean result.
 */
using System.Collections.Generic;

namespace Shared {
    public interface IDotsMenuDelegate {
        List<DotsMenuComponent> GetMenuComponents();
        bool ShouldDoAction(DotsMenuComponent component);
        bool MenuComponentClicked(DotsMenuComponent component);
    }
}
