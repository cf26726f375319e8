/*
 * Computes the torsional resistance of an open section as It/t times fy/√3 over γM0, with t the
 * thickness passed in by the caller. Create takes It from the section without checking its type,
 * so IEq_TRd.Create decides which sections reach it.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion
{
	public class Eq_TRdOpenSections : IEq_TRd
	{
		#region Properties

		public string EquationRtfString { get; } = "TRd = It / t_max * (fy / √3) / γM0";
		public string EquationLatexString { get; } = @"T_{Rd} = \frac{I_t}{t_{max}} \cdot \frac{(f_y / \sqrt{3})}{\gamma_{M0}}";
		public double Fy { get; }
		public double GammaM0 { get; }
		public double It { get; }
		public double t_stVernant { get; }
		public double TRd { get; }

		#endregion

		#region Functions
		public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
		{
			return $"{EquationLatexString} = {unitConverter.GetDisplayString(TRd, true)}";
		}

		internal static Eq_TRdOpenSections Create(Section Section, double fy, double gammaM0, double t_stVernant)
		{
			return new Eq_TRdOpenSections(fy, gammaM0, Section.It, t_stVernant);
		}

		internal Eq_TRdOpenSections(double fy, double gammaM0, double It, double t_stVernant)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			this.It = It;
			this.t_stVernant = t_stVernant;
			TRd = getTRd();
		}

		private double getTRd()
		{
			if (It > 0 && t_stVernant > 0 && Fy > 0)
			{
				// Example: It = 1.0e5, t = 10, fy = 355, γM0 = 1.0 gives 1.0e4·204.96 ≈ 2.05e6. A
				// larger t lowers TRd, so across stress points the smallest result comes from the
				// thickest one.
				return It / t_stVernant * (Fy / Math.Sqrt(3)) / GammaM0;
			}
			else return double.NaN;
		}

		#endregion

	}
}
