/*
 * Adds an age threshold to an operator-approval result, appends it after the base fields when
 * streaming, and sorts results by age.
 */
namespace Shared.MivaLin.Model
{
	public class AgeRestrictionApprovalInterventionResult : OperatorApprovalInterventionResult
	{
		public double age { get; set; }

		public AgeRestrictionApprovalInterventionResult()
		{
		}

		/// <summary>
		/// Sets only age; all inherited fields keep their defaults.
		/// </summary>
		public AgeRestrictionApprovalInterventionResult(double age)
		{
			this.age = age;
		}

		public override int CompareTo(object obj)
		{
			// A null argument or a different result type compares as equal instead of throwing.
			if (obj == null || !(obj is AgeRestrictionApprovalInterventionResult))
				return 0;

			AgeRestrictionApprovalInterventionResult other = obj as AgeRestrictionApprovalInterventionResult;
			// Equal ages compare as 0; a higher age sorts first.
			return other.age.CompareTo(this.age);
		}

		public override void Serialize(ISerializer serializer, int flags)
		{
			base.Serialize(serializer, flags);
			serializer.WriteDouble(age);
		}

		public override void Deserialize(IDeserializer deserializer)
		{
			base.Deserialize(deserializer);
			age = deserializer.ReadDouble();
		}
	}
}
