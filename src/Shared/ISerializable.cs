/*
 * Model that writes itself to a serializer and is handed an integer of flags.
 */
namespace Shared
{
	public interface ISerializable
	{
		void Serialize(ISerializer serializer, int flags);
	}
}
