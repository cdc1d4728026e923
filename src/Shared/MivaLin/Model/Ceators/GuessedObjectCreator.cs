/*
 * Deserialization factory that maps a full type name to a new GuessedItem or GuessedCategory. It
 * rebuilds the map on each call.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace Shared.MivaLin.Model.Ceators
{
    public class GuessedObjectCreator : IDeserializableCreator<GuessedObject>
    {
        public virtual IDeserializable<GuessedObject> Create(string className)
        {
            var creatorsMap = new Dictionary<string, Func<GuessedObject>>
            {
                { typeof(GuessedItem).FullName, () => new GuessedItem()},
                { typeof(GuessedCategory).FullName, () => new GuessedCategory()},
            };

            // ContainsKey throws on a null className; any name missing from the map falls through
            // to a GuessedCategory.
            if (creatorsMap.ContainsKey(className))
                return creatorsMap[className]();

            return new GuessedCategory();
        }
    }
}
