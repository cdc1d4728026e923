/*
 * Deserialization factory that ignores className and returns a new, empty ShopperDataExtender.
 */
using Shared;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Model.Ceators
{
    public class ShopperDataExtenderCreator : IDeserializableCreator<ShopperDataExtender>
    {
        public virtual IDeserializable<ShopperDataExtender> Create(string className)
        {
            return new ShopperDataExtender();
        }
    }
}
