/*
 * Computes the plastic shear resistance reduced for St. Venant torsion, VplTRd = √(1 − |τt,Ed| /
 * (1.25·(fy/√3)/γM0))·VplRd. The beam-section constructor gets VplRd from Eq6_18_VcRd using the
 * section's Av_Z. It then finds τt,Ed from the stress points of internal sub-panels. The second
 * constructor takes VplRd and τt,Ed directly.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections.SubPanels;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.Marshalling;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear
{
	public class Eq6_26_VplTRd : IEq_VplTRd
	{
		#region Properties

		public string EquationRtfString { get; } = "VplTRd = x * VplRd";
		public string EquationLatexString { get; } = @"V_{pl,T,Rd} = \sqrt{1 - \frac{\tau_{t,Ed}}{" + 1.25.ToString("N2") + @"\cdot (f_y / \sqrt{3}) / \gamma_{M0}}} \cdot V_{pl,Rd}";
		public string EquationNo { get; } = "Eq. 6.26";

		public double Fy { get; }
		public double GammaM0 { get; }
		public Section Section { get; }
		public BeamSection BeamSection { get; }
		public double tauTEd { get; }
		public double VplRd { get; }
		public double VplTRd { get; }

		internal StressCalculator StressCalculator { get; } = new();
		public Eq6_18_VcRd Eq6_18 { get; }

		#endregion

		#region Functions

		public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter)
		{
			return $"{EquationLatexString} = {unitConverter.GetDisplayString(VplTRd, true)}";
		}

		internal Eq6_26_VplTRd(double fy, BeamSection beamSection, double gammaM0)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			BeamSection = beamSection;
			Section = BeamSection.Section;

			Eq6_18 = new Eq6_18_VcRd(Fy, GammaM0, Section.Av_Z);
			VplRd = Eq6_18.VcRd;

			tauTEd = getTauTEd();
			VplTRd = Eq6_26();
		}

		/// <summary>
		/// Skips the section lookups, so Section, BeamSection and Eq6_18 stay null.
		/// </summary>
		internal Eq6_26_VplTRd(double fy, double gammaM0, double vplRd, double tauTEd)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			VplRd = vplRd;
			this.tauTEd = tauTEd;
			VplTRd = Eq6_26();
		}

		private double Eq6_26()
		{
			if (Math.Abs(tauTEd) >= 0 && !double.IsNaN(tauTEd))
			{
				// Example: fy = 355 and γM0 = 1.0 give 1.25·204.96 ≈ 256.2. Then τt,Ed = 64.05
				// gives a ratio of 0.25 and a factor of √0.75 ≈ 0.866. Once |τt,Ed| exceeds the
				// denominator, Math.Sqrt of the negative argument returns NaN.
				return Math.Sqrt(1 - Math.Abs(tauTEd) / (1.25 * (Fy / Math.Sqrt(3)) / GammaM0)) * VplRd;
			}
			else return double.NaN;
		}

		private double getTauTEd()
		{
			// A non-positive or NaN It, or no stress points, gives NaN, which Eq6_26 passes on.
			if (Section.It > 0 && !double.IsNaN(Section.It) && Section.StressPoints != null && Section.StressPoints.Count > 0)
			{
				List<double> result = new List<double>();
				// The seed 0 makes the result 0 when no sub-panel is an InternalPart.
				result.Add(0);

				foreach (ISubPanel subPanel in Section.SteelSection.SubPanels)
				{
					// Only InternalPart sub-panels count. Both of their stress points are
					// evaluated under TtEd, and GetAbsMaxWithSign picks the result from the whole
					// list; the sign is irrelevant later because Eq6_26 takes the absolute value.
					if (subPanel is InternalPart internalPart)
					{
						var tauTEd1 = StressCalculator.GetTauTEd(Section, internalPart.StressPoint1, BeamSection.SectionalForce.TtEd);
						result.Add(tauTEd1);

						var tauTEd2 = StressCalculator.GetTauTEd(Section, internalPart.StressPoint2, BeamSection.SectionalForce.TtEd);
						result.Add(tauTEd2);
					}
				}
				return StressCalculator.GetAbsMaxWithSign(result);

			}
			else return double.NaN;
		}

		#endregion
	}
}
