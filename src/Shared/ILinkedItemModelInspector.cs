/*
 * Holds a settable title, a settable subtitle and a settable list of linked items.
 */
using System.Collections.Generic;
using Shared.MivaLin;




namespace Shared {
    public interface ILinkedItemModelInspector {
        string Title { get; set; }

        string Subtitle { get; set; }
        List<LinkedItem> Items { get; set; }
    }
}
