/*
 * Model that fills itself from a deserializer. A generic constraint ties it to a serializable
 * type.
 */
namespace Shared
{
    public interface IDeserializable<TSerializable>
        where TSerializable : ISerializable
    {
		void Deserialize(IDeserializer deserializer);
    }
}
