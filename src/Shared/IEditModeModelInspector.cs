/*
 * Lifecycle model with an edit-mode flag, an owned-bags edit flag and a check for whether changes
 * were made.
 */
namespace Shared {
    public interface IEditModeModelInspector : IBaseLifecycleModelInspector 
    {
        
		bool isEditMode { get; set; }
		bool isEditOwnedBagsMode { get; set; }
		bool didMakeChanges();
    }

}
