/*
 * Implementers write their state to a serializer with flags and read it back from a deserializer.
 */
namespace Shared
{
    public interface ISavedStateOwner
    {
		void SaveState(ISerializer serializer, int flags);
		void RestoreState(IDeserializer deserializer);
    }
}
