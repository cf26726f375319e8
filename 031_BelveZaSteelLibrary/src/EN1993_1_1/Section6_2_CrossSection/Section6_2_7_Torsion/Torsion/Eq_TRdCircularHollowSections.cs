/*
 * Computes the torsional resistance of a hot-rolled circular hollow section as 4·Iy/d times the
 * shear yield stress fy/√3, divided by γM0. The static Create takes Iy and d from the section. The
 * constructor stores the inputs and evaluates TRd once, so every property is fixed after
 * construction.
 */
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Runtime.InteropServices.Marshalling;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion
{
	public class Eq_TRdCircularHollowSections : IEq_TRd
	{
		#region Properties
		public string EquationLatexString { get; } = @"T_{Rd} = \frac{4 \cdot I_y}{d} \cdot \frac{(f_y / \sqrt{3})}{\gamma_{M0}}";
		public double Fy { get; }
		public double GammaM0 { get; }
		public double Iy { get; }
		public double d { get; }
		public double t_stVernant { get; }
		public double TRd { get; }

		#endregion

		#region Functions
		public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter)
		{
			return $"{EquationLatexString} = {unitConverter.GetDisplayString(TRd, true)}";
		}

		/// <summary>
		/// Accepts only a HotRolledCircularHollowSection as the steel section; any other type
		/// throws, and the message names the actual runtime type.
		/// </summary>
		internal static Eq_TRdCircularHollowSections Create(Models.Section Section, double fy, double gammaM0, double t_stVernant)
		{
			var cHS = Section.SteelSection as HotRolledCircularHollowSection;
			if (cHS != null)
			{
				return new Eq_TRdCircularHollowSections(fy, gammaM0, cHS.Iy, cHS.d, t_stVernant);
			}
			else throw new Exception($"Section is not of type {nameof(HotRolledCircularHollowSection)} - " + Section.SteelSection.GetType().ToString());
		}

		internal Eq_TRdCircularHollowSections(double fy, double gammaM0, double Iy, double d, double t_stVernant)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			this.Iy = Iy;
			this.d = d;
			this.t_stVernant = t_stVernant;
			TRd = getTRd();
		}
		
		private double getTRd()
		{
			// Thickness appears only in this guard, not in the formula; a non-positive d,
			// thickness or fy yields NaN instead of a division by zero. Example: Iy = 1.0e6, d =
			// 200, fy = 355, γM0 = 1.0 gives 4·1.0e6/200 = 20000, and 20000·204.96 ≈ 4.10e6.
			if (d > 0 && t_stVernant > 0 && Fy > 0)
			{
				return 4 * Iy / d * (Fy / Math.Sqrt(3)) / GammaM0;
			}
			else return double.NaN;
		}

		#endregion

	}
}
