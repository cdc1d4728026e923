/*
 * Deserialization factory that ignores className and returns a new, empty
 * ItemWeightSignatureHeader.
 */
using Shared;

namespace Shared.MivaLin.Model.Ceators
{
    public class ItemWeightSignatureHeaderCreator : IDeserializableCreator<ItemWeightSignatureHeader>
    {
        public virtual IDeserializable<ItemWeightSignatureHeader> Create(string className)
        {
            return new ItemWeightSignatureHeader();
        }
    }
}
