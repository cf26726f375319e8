/*
 * Runs the 6.2.7 torsion check for one beam section. It reads the torsional moment MxEd, fy and
 * the section, and validates them. It then builds one IEq_TRd per stress point and keeps the one
 * with the smallest TRd. That TRd and TEd feed Eq6_23_TorsionUtilization, and Calculated becomes
 * true only when the utilization is a number.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.Torsion
{
	public class Section6_2_7 : ISectionCalculator
	{
		#region Properties

		public bool Calculated { get; } = false;
		public string Description { get; } = "Torsion (EN 1993-1-1 6.2.7)";
		public string SectionNo{ get; } = "6.2.7";
		public double TEd { get; }
		public BeamSection BeamSection { get; }
		public double Fy { get; }
		public double GammaM0 { get; }
		public Section Section { get; }
		public double TRd { get; }
		public double Utilization { get; }
		public Eq6_23_TorsionUtilization Eq6_23 { get; }
		public IEq_TRd Eq_TRd { get; }

		#endregion

		#region Functions

		internal Section6_2_7(BeamSection beamSection, double gammaM0)
		{
			BeamSection = beamSection;
			TEd = BeamSection.SectionalForce.MxEd;

			Fy = BeamSection.Fy;
			GammaM0 = gammaM0;
			Section = BeamSection.Section;

			// checkInput must run before the loop, because the loop dereferences Section.
			checkInput();

			List<IEq_TRd> Results = new List<IEq_TRd>();
			foreach (StressPoint StressPoint in Section.StressPoints)
			{
				Results.Add(IEq_TRd.Create(Section, Fy, GammaM0, StressPoint.t));
			}
			if (Results != null && Results.Count > 0)
			{
				// If any TRd is NaN, Min returns NaN; since NaN == NaN is false, Find then returns
				// null and Utilization stays NaN. With TRd values 5.0e6 and 4.1e6, the second
				// equation is kept.
				double minTrd = Results.Min(item => item.TRd);
				Eq_TRd = Results.Find(item => item.TRd == minTrd);

				if (Eq_TRd == null)
				{
					Utilization = double.NaN;
				}
				else
				{
					TRd = Eq_TRd.TRd;
					Eq6_23 = new Eq6_23_TorsionUtilization(TEd, TRd);
					Utilization = Eq6_23.Utilization;
				}
			}
			else
			{
				// An empty StressPoints list gives no candidates, so Utilization is NaN and
				// Calculated stays false.
				Utilization = double.NaN;
			}

			if (!double.IsNaN(Utilization))
			{
				Calculated = true;
			}
		}

		private void checkInput()
		{
			if (Fy <= 0) throw new ArgumentException($"{nameof(Fy)} value out of range - {Fy}");
			if (GammaM0 <= 0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
			if (Section == null) throw new ArgumentException($"{nameof(Section)} is not set");
		}

		#endregion

	}
}
