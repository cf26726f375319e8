/*
 * Defines the common shape of the three torsional-resistance equations and chooses among them. The
 * static Create switches on the runtime type of section.SteelSection. I-sections, channels,
 * angles, bars and T-sections go to the open-section formula. Rectangular, square and HSQ sections
 * go to the hollow-section formula, and the hot-rolled circular hollow section goes to its own
 * formula.
 */
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion
{
	public interface IEq_TRd
	{
		#region Properties
		string EquationLatexString { get; }
		double Fy { get; }
		double GammaM0 { get; }
		double t_stVernant { get; }
		double TRd { get; }
		#endregion

		#region Functions
		string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter);


		/// <summary>
		/// Section6_2_7 calls this once per stress point with that point's thickness as
		/// t_stVernant, so one section yields several results that differ only in thickness.
		/// </summary>
		public static IEq_TRd Create(Models.Section section, double fy, double gammaM0, double t_stVernant)
		{
			switch (section.SteelSection)
			{
				case ParallelFlangeISection: 
				case WeldedISection:
				case TaperedFlangeISection:
				case WeldedSinglySymmetricISection:

				case TaperedFlangeChannel:
				case HotRolledParallelFlangeChannel:
				case WeldedChannel:
				case ColdFormedParallelFlangeChannel:

				case HotRolledEqualLegAngle:
				case HotRolledAngle:
				case RoundBar:
				case FlatBar:
				case WeldedAngle:
				case ColdFormedAngle:

				case TaperedTSection:
				case WeldedTSection:
					return Eq_TRdOpenSections.Create(section, fy, gammaM0, t_stVernant);

				case WeldedRectangularHollowSection:
				case WeldedSquareHollowSection:
				case HotRolledRectangularHollowSection:
				case ColdFormedRectangularHollowSection:
				case HotRolledSquareHollowSection:
				case ColdFormedSquareHollowSection:
				case HSQSection:
				case HSQHSection:
					return Eq_TRdHollowSections.Create(section, fy, gammaM0, t_stVernant);

				case HotRolledCircularHollowSection:
					return Eq_TRdCircularHollowSections.Create(section, fy, gammaM0, t_stVernant);

				// Any steel section type not listed above throws rather than falling back to a
				// formula.
				default:
					throw new Exception($"Unknown Section Type - " + section.GetType().ToString());
			}
		}

		#endregion
	}
}
