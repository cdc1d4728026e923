using System.Collections.Generic;

namespace Shared
{
    /// <summary>
    /// Holds what the linked item screen shows, as the last linked-item warning left it.
    /// </summary>
    public class LinkedItemModelInspector : ILinkedItemModelInspector
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public List<LinkedItem> Items { get; set; }
    }
}
