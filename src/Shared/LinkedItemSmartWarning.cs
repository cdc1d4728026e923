using System.Collections.Generic;

namespace Shared
{
    /// <summary>
    /// A warning that the scanned item is linked to other items; it keeps the server's texts and
    /// carries the linked items so the UI can offer them.
    /// </summary>
    public class LinkedItemSmartWarning : SmartWarning
    {
        public List<LinkedItem> items { get; private set; }

        public LinkedItemSmartWarning(SmartWarning warning, List<LinkedItem> items) : base(warning)
        {
            message = warning.message;
            description = warning.description;
            this.items = items;
        }
    }
}
