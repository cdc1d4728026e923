/*
 * Shared base for guessed items and categories, holding a description and an existing quantity;
 * both constructors are protected, so only subclasses create it.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public abstract class GuessedObjectContract
    {
        public string description { get; set; }
        public long existingQuantity { get; set; }

        protected GuessedObjectContract() { }

        protected GuessedObjectContract(string description, long existingQuantity)
        {
            this.description = description;
            this.existingQuantity = existingQuantity;
        }
    }
}
