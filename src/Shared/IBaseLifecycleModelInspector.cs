/*
 * Base contract for model inspectors: Initialize, a check for whether it is initialized, Clear,
 * and the inherited saved-state save and restore.
 */
namespace Shared {

    public interface IBaseLifecycleModelInspector : ISavedStateOwner {
        void Initialize();
        bool IsInitialized();        
        void Clear();
    }
}
