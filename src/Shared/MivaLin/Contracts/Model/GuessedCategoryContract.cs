/*
 * Guessed missing category; it adds nothing to the inherited description and existing quantity.
 */
namespace Shared.MivaLin.Contracts.Model{

	public class GuessedCategoryContract : GuessedObjectContract
	{
		public GuessedCategoryContract() { }

		public GuessedCategoryContract(string description, long existingQuantity) : base(description, existingQuantity) { }
    }
}
