/*
 * Deserialization factory that ignores className and returns a new, empty ItemDataExtender.
 */
using Shared;

namespace Shared.MivaLin.Model.Ceators
{
    public class ItemDataExtenderCreator : IDeserializableCreator<ItemDataExtender>
    {
        public virtual IDeserializable<ItemDataExtender> Create(string className)
        {
            return new ItemDataExtender();
        }
    }
}
