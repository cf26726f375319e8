/*
 * Forms the Eq. 6.25 ratio of the design shear force to the shear resistance reduced for torsion.
 * The constructor computes the utilization first and then its display string, which depends on it.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear
{
	public class Eq6_25_TorsionShearUtilization
	{
		#region Properties

		public string EquationRtfString { get; } = "u = VEd / VplTRd ≤ 1.00";
		public string EquationLatexString { get; } = @"\frac{V_{Ed}}{V_{pl,T,Rd}}";
		public string EquationNo { get; } = "Eq. 6.25";
		public double VEd { get; }
		public double VplTRd { get; }
		public double Utilization { get; }
		public string UtilizationString { get; }

		#endregion

		#region Functions
		public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
		{
			return $"{EquationLatexString} = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
		}

		internal Eq6_25_TorsionShearUtilization(double VEd, double VplTRd)
		{
			this.VEd = VEd;
			this.VplTRd = VplTRd;
			Utilization = getUtilization();
			UtilizationString = getUtilizationString();
		}

		private double getUtilization()
		{
			// The sign of VEd is dropped, and a NaN or non-positive VplTRd gives NaN. Example: VEd
			// = -150 and VplTRd = 300 give 0.5.
			if (!double.IsNaN(VplTRd) && VplTRd > 0)
			{
				return Math.Abs(VEd) / VplTRd;
			}
			else
			{
				return double.NaN;
			}
		}
		private string getUtilizationString()
		{
			if (!double.IsNaN(Utilization))
			{
				// Rounding applies only to the display: 0.456 shows as 0.46 ≤ 1.00, while
				// Utilization keeps the full value. A NaN utilization gives an empty string.
				var u = Math.Round(Utilization, 2);
				return $"{u} ≤ 1.00";
			}
			else
			{
				return "";
			}
		}

		#endregion
	}
}
