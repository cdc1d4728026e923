/*
 * Factory contract that returns a deserializable instance for a given class name string.
 */
namespace Shared
{
    public interface IDeserializableCreator<TSerializable>
        where TSerializable : ISerializable
    {
		IDeserializable<TSerializable> Create(string className);
    }
}
