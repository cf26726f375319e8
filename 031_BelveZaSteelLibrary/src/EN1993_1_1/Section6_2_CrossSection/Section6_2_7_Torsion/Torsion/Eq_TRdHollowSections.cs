/*
 * Computes the torsional resistance of a closed non-circular hollow section as It/(t + 2·Ap/p),
 * times fy/√3 over γM0. Create reads Ap and P from the IHollowSection view of the steel section,
 * but It from the Section model itself. The constructor then evaluates TRd once and keeps it.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Runtime.InteropServices.Marshalling;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion
{
	public class Eq_TRdHollowSections : IEq_TRd
	{
		#region Properties

		public string EquationLatexString { get; } = @"T_{Rd} = \frac{I_t}{t_{max} + 2 \cdot \frac{A_p}{p} } \cdot \frac{(f_y / \sqrt{3})}{\gamma_{M0}}";
		public double Fy { get; }
		public double GammaM0 { get; }
		public double It { get; }
		public double t_stVernant { get; }
		public double Ap { get; }
		public double P { get; }
		public double TRd { get; }

		#endregion

		#region Functions


		public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
		{
			return $"{EquationLatexString} = {unitConverter.GetDisplayString(TRd, true)}";
		}

		internal static Eq_TRdHollowSections Create(Models.Section Section, double fy, double gammaM0, double t_stVernant)
		{
			var HS = Section.SteelSection as IHollowSection;
			// The section must implement IHollowSection and report positive P and Ap; otherwise
			// Create throws, including when the cast gives null.
			if (HS != null && HS.P > 0 && HS.Ap > 0)
			{
				return new Eq_TRdHollowSections(fy, gammaM0, Section.It, t_stVernant, HS.Ap, HS.P);
			}
			else throw new Exception($"{nameof(Section)}.P or {nameof(Section)}.Ap is not set for type " + Section.SteelSection.GetType().ToString());
		}

		internal Eq_TRdHollowSections(double fy, double gammaM0, double It, double t_stVernant, double Ap, double P)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			this.It = It;
			this.t_stVernant = t_stVernant;
			this.Ap = Ap;
			this.P = P;
			TRd = getTRd();
		}

		private double getTRd()
		{
			// All five inputs must be positive or the result is NaN. Example: It = 2.0e7, t = 10,
			// Ap = 10000, P = 400 gives 2·Ap/P = 50 and a denominator of 60, so It/60 ≈ 333333.
			// With fy = 355 and γM0 = 1.0, TRd ≈ 333333·204.96 ≈ 6.83e7.
			if (It > 0 && t_stVernant > 0 && Fy > 0 && Ap > 0 && P > 0)
			{
				return It / (t_stVernant + 2 * Ap / P) * (Fy / Math.Sqrt(3)) / GammaM0;
			}
			else return double.NaN;
		}

		#endregion

	}
}
