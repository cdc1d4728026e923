/*
 * Describes the weight validation of an order. ValidationContract keeps every run in details and
 * the latest in lastValidation. Each ValidationDetailsContract holds a probability, a success
 * flag, a status, measured weights with scale responses, guessed missing items and categories, and
 * validator results. A Gaussian result, for example, holds gross weight, real weight and standard
 * deviation.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
	public class GaussianValidatorResultContract : ValidatorResultContract
	{
		public double grossWeight { get; set; }
		public double realWeight { get; set; }
		public double stdDev { get; set; }

		public GaussianValidatorResultContract()
		{
		}

		public GaussianValidatorResultContract(double grossWeight, double realWeight, double stdDev) { 
			this.grossWeight = grossWeight;
			this.realWeight = realWeight;
			this.stdDev = stdDev;
		}
	}

	public class ValidationDataContract
	{
		public double weight { get; set; }
		public ScaleResponseContract scaleResponse { get; set; }

		public ValidationDataContract()
		{
		}

		public ValidationDataContract(double weight, ScaleResponseContract scaleResponse)
		{
			this.weight = weight;
			this.scaleResponse = scaleResponse;
		}
	}

	public class ScaleResponseContract
	{
		/// <summary>
		/// Nullable, so a scale response with no error carries null here.
		/// </summary>
		public ScaleErrorContract? error { get; set; }

		public ScaleResponseContract() { }

		public ScaleResponseContract(ScaleErrorContract? error) { 
			this.error = error;
		}
	}

	public class ValidationDetailsContract
	{
		public double probability { get; set; }
		public bool isSuccessfull { get; set; }
		public List<GuessedItemContract> possibleMissingItems { get; set; }
		public List<GuessedCategoryContract> possibleMissingCategories { get; set; }
		public List<ValidationDataContract> validationData { get; set; }
		/// <summary>
		/// Nullable, so a run may carry no status.
		/// </summary>
		public ValidationStatusContract? status { get; set; }
		public List<ValidatorResultContract> validatorResults { get; set; }

		public ValidationDetailsContract() { }

		/// <summary>
		/// possibleMissingCategories is not a parameter here, so callers set it after construction.
		/// </summary>
		public ValidationDetailsContract(double probability, bool isSuccessfull, List<GuessedItemContract> possibleMissingItems,
		List<ValidationDataContract> validationData, ValidationStatusContract? status) { 
			this.probability = probability;
			this.isSuccessfull = isSuccessfull;
			this.possibleMissingItems = possibleMissingItems;
			this.validatorResults = validatorResults;
			this.validationData = validationData;
			this.status = status;
		}
	}

	public class ValidationContract
	{
		public ValidationDetailsContract[] details { get; set; }
		public ValidationDetailsContract lastValidation { get; set; }

		public ValidationContract() { }

		/// <summary>
		/// Stores the array and the last run as given, without checking that lastValidation appears
		/// in details.
		/// </summary>
		public ValidationContract(ValidationDetailsContract[] details, ValidationDetailsContract lastValidation) { 
			this.details = details;
			this.lastValidation = lastValidation;
		
		}

	}
}
