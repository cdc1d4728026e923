/*
 * Deserialization factory that returns a DepartmentItem for that type's full name and a plain Item
 * for any other name.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace Shared.MivaLin.Model.Ceators
{
    public class ItemCreator : IDeserializableCreator<Item>
    {
        public virtual IDeserializable<Item> Create(string className)
        {
            var creatorsMap = new Dictionary<string, Func<Item>>
            {
                 { typeof(DepartmentItem).FullName, () => new DepartmentItem()}
            };

            // ContainsKey throws on a null className.
            if (creatorsMap.ContainsKey(className))
                return creatorsMap[className]();

            return new Item();
        }
    }
}
