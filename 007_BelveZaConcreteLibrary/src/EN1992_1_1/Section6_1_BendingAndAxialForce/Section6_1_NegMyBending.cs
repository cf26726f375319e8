using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce
{
	/// <summary>
	/// Based on Eurocode 2: Design of concrete structures | 6.1 Ultimate limit states in bending and axial force - Bending
	/// </summary>
	public class Section6_1_NegMyBending : BiaxialBendingAndAxialForce
	{
		/// <summary>
		/// Only the description, equation number and message differ from the base class.
		/// </summary>
		public override string Description { get; } = "Bending Moment (EN 1992-1-1 6.1)";
		public override int EquationNo { get; } = 1021;

		internal Section6_1_NegMyBending(BeamSection beamSection, IConcreteDesignFactors designFactors) : base(beamSection, designFactors)
		{
		}

		protected override string GetErrorMessage()
		{
			return "Bending Moment is not checked";
		}
	}
}
