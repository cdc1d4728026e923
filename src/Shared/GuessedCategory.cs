/*
 * Concrete category variant of GuessedObject that adds no fields, so it serializes exactly as its
 * base does.
 */
namespace Shared
{ 
      public class GuessedCategory : GuessedObject, IDeserializable<GuessedCategory>
    {
        public GuessedCategory()
        {

        }

        public GuessedCategory(string description, long existingQuantity) : base(description, existingQuantity)
        {
        }
    } 
}
