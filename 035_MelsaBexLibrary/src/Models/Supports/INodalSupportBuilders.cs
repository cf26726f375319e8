/*
 * Staged builder for nodal supports: a node is chosen first, then any number of restraint calls
 * are chained, then Build. Each restraint call returns the same final stage, so degrees of freedom
 * can be restrained in any order and combination. Each call takes an optional spring stiffness and
 * upper and lower plastic limits. The limits default to positive and negative infinity, which
 * leaves them unbounded unless a value is given. An internal contract pairs a spring stiffness
 * with the degree of freedom it acts on.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Supports
{
	public interface INodalSupportBuilderStep1
	{
		public INodalSupportBuilderFinalStep WithNode(Node node);
	}

	public interface INodalSupportBuilderFinalStep
	{
		/// <summary>
		/// springStiffness stays null unless a value is passed; the limits apply only when finite
		/// values are supplied.
		/// </summary>
		public INodalSupportBuilderFinalStep WithXDisplacementRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
		public INodalSupportBuilderFinalStep WithYDisplacementRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
		public INodalSupportBuilderFinalStep WithZDisplacementRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
		public INodalSupportBuilderFinalStep WithRotationAboutXAxisRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
		public INodalSupportBuilderFinalStep WithRotationAboutYAxisRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
		public INodalSupportBuilderFinalStep WithRotationAboutZAxisRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
		/// <summary>
		/// Warping uses the same optional stiffness and limit parameters as the six displacement
		/// and rotation restraints.
		/// </summary>
		public INodalSupportBuilderFinalStep WithWarpingsRestrained(double? springStiffness = null, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
		public NodalSupport Build();
	}

	/// <summary>
	/// Internal pairing of a spring stiffness with one degree of freedom, hidden from library
	/// users.
	/// </summary>
	internal interface ISpringCondition
	{
		public double SpringStiffness { get; }

		public DegreeOfFreedom DegreeOfFreedom { get; }
	}
}
