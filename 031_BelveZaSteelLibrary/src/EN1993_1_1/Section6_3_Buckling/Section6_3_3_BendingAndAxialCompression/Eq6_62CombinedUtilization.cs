/*
 * Sums one axial term and two bending terms into a single utilization and also keeps it as a
 * rounded "≤ 1.00" string for reports. The internal constructor stores thirteen inputs and
 * validates the reduction factors, resistances and γM1 as positive and the two interaction factors
 * as not NaN. It leaves the five action values unchecked, then clamps negative interaction factors
 * to zero. It computes Utilization before UtilizationString, because the string is built from the
 * stored number.
 */
using System;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression
{
	public class Eq6_62CombinedUtilization
	{
		/// <summary>
		/// The static LaTeX pieces below are initialised before any instance exists, so this
		/// instance initialiser can join them.
		/// </summary>
		public string EquationLatexString { get; } = $"{LatexStringNEd} + {LatexStringMyEd} + {LatexStringMzEd}";
		public string EquationNo { get; } = "Eq. 6.62";

		#region Constructors

		internal Eq6_62CombinedUtilization(double NEd, double chiZ, double NRk, double kzy, double MyEd, double deltaMyEd, double MyRk, double chiLT, double kzz, double MzEd, double deltaMzEd, double MzRk, double gammaM1)
		{
			this.NEd = NEd;
			ChiZ = chiZ;
			this.NRk = NRk;
			this.kzy = kzy;
			this.MyEd = MyEd;
			this.DeltaMyEd = deltaMyEd;
			this.MyRk = MyRk;
			this.ChiLT = chiLT;
			this.kzz = kzz;
			this.MzEd = MzEd;
			this.DeltaMzEd = deltaMzEd;
			this.MzRk = MzRk;
			this.GammaM1 = gammaM1;

			if (this.ChiZ <= 0 || double.IsNaN(this.ChiZ)) throw new ArgumentException($"ChiZ value out of range - {this.ChiZ}");
			if (this.NRk <= 0 || double.IsNaN(this.NRk)) throw new ArgumentException($"NRk value out of range - {this.NRk}");
			if (double.IsNaN(this.kzy)) throw new ArgumentException($"kzy value out of range - {this.kzy}");
			if (this.MyRk <= 0 || double.IsNaN(this.MyRk)) throw new ArgumentException($"MyRk value out of range - {this.MyRk}");
			if (this.ChiLT <= 0 || double.IsNaN(this.ChiLT)) throw new ArgumentException($"ChiLT value out of range - {this.ChiLT}");
			if (double.IsNaN(this.kzz)) throw new ArgumentException($"kzz value out of range - {this.kzz}");
			if (this.MzRk <= 0 || double.IsNaN(this.MzRk)) throw new ArgumentException($"MzRk value out of range - {this.MzRk}");
			if (this.GammaM1 <= 0 || double.IsNaN(this.GammaM1)) throw new ArgumentException($"GammaM1 value out of range - {this.GammaM1}");

			// Runs after the NaN checks and before GetUtilization reads the factors, so a negative
			// kzy or kzz contributes zero instead of reducing the sum.
			if (this.kzy < 0) this.kzy = 0;
			if (this.kzz < 0) this.kzz = 0;

			// Order matters: if the string were built first it would read the default Utilization
			// of 0 and report "0 ≤ 1.00".
			Utilization = GetUtilization();
			UtilizationString = GetUtilizationString();
		}

		#endregion

		#region Properties

		public double NEd { get; }
		public double ChiZ { get; }
		public double NRk { get; }
		public double kzy { get; }
		public double MyEd { get; }
		public double DeltaMyEd { get; }
		public double MyRk { get; }
		public double ChiLT { get; }
		public double kzz { get; }
		public double MzEd { get; }
		public double DeltaMzEd { get; }
		public double MzRk { get; }
		public double GammaM1 { get; }
		public double Utilization { get; }
		public string UtilizationString { get; }

		#endregion

		#region Methods

		/// <summary>
		/// The optional converter is passed unchanged to DisplayStringHelpers, which formats the
		/// utilization after the LaTeX sum.
		/// </summary>
		public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
		{
			return $"{this.EquationLatexString} = {DisplayStringHelpers.GetUtilizationString(this.Utilization, unitConverter)}";
		}

		#endregion

		#region Calculation methods

		/// <summary>
		/// Each term divides an action by its design resistance. Example with γM1 = 1: NEd = -500,
		/// χz = 0.5, NRk = 2000 gives 500 / 1000 = 0.5. MyEd = 100, ΔMy = 0, kzy = 0.6, χLT = 0.8,
		/// MyRk = 500 gives 0.6 · 100 / 400 = 0.15. MzEd = 20, kzz = 1, MzRk = 200 gives 0.1. The
		/// total is 0.75.
		/// </summary>
		double GetUtilization()
		{
			var deno1 = ChiZ * NRk / GammaM1;
			var deno2 = ChiLT * MyRk / GammaM1;
			var deno3 = MzRk / GammaM1;

			// Absolute values make the result independent of sign, so a negative NEd or ΔM counts
			// by magnitude, and a moment and its ΔM add as magnitudes rather than cancelling.
			var NEdAbs = Math.Abs(NEd);
			var sumMyEd = Math.Abs(MyEd) + Math.Abs(DeltaMyEd);
			var sumMzEd = Math.Abs(MzEd) + Math.Abs(DeltaMzEd);

			double util = 0;
			// A zero action skips its term, so the sum is 0 when every action is zero.
			if (NEdAbs > 0) util += NEdAbs / deno1;
			if (sumMyEd > 0) util += this.kzy * sumMyEd / deno2;
			if (sumMzEd > 0) util += this.kzz * sumMzEd / deno3;

			return util;
		}

		string GetUtilizationString()
		{
			if (!double.IsNaN(this.Utilization))
			{
				// Math.Round defaults to rounding halves to even, so 0.125 becomes 0.12. The
				// interpolation uses the current culture, which may print a comma as the decimal
				// separator.
				var rounded = Math.Round(this.Utilization, 2);
				return $"{rounded} ≤ 1.00";
			}
			// A NaN utilization yields an empty string rather than a number.
			return "";
		}

		#region Latex strings

		static string LatexStringNEd { get; } = @"\frac{N_{Ed}}{\frac{\chi_z \cdot N_{Rk}}{\gamma_{M1}}}";
		static string LatexStringMyEd { get; } = @"k_{zy} \cdot \frac{M_{y,Ed} + \Delta M_{y,Ed}}{\chi_{LT} \cdot \frac{M_{y,Rk}}{\gamma_{M1}}}";
		static string LatexStringMzEd { get; } = @"k_{zz} \cdot \frac{M_{z,Ed} + \Delta M_{z,Ed}}{\frac{M_{z,Rk}}{\gamma_{M1}}}";
		#endregion

		#endregion
	}
}
