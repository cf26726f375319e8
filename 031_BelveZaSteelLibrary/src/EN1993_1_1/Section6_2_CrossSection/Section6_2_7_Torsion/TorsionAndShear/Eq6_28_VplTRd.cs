/*
 * Computes the shear resistance reduced linearly for St. Venant torsion, VplTRd = (1 − |τt,Ed| /
 * ((fy/√3)/γM0))·VplRd. The beam-section constructor takes VplRd from Eq6_18_VcRd with Av_Z. It
 * takes τt,Ed as the largest absolute value over all stress points. The second constructor takes
 * both values directly.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.Marshalling;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear
{
	public class Eq6_28_VplTRd : IEq_VplTRd
	{
		#region Properties

		public string EquationRtfString { get; } = "VplTRd = x * VplRd";
		public string EquationLatexString { get; } = @"V_{pl,T,Rd} = \left[1 - \frac{\tau_{t,Ed}}{(f_y / \sqrt{3}) / \gamma_{M0}}\right] \cdot V_{pl,Rd}";
		public string EquationNo { get; } = "Eq. 6.28";

		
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

		internal Eq6_28_VplTRd(double fy, BeamSection beamSection, double gammaM0)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			BeamSection = beamSection;
			Section = BeamSection.Section;

			Eq6_18 = new Eq6_18_VcRd(Fy, GammaM0, Section.Av_Z);
			VplRd = Eq6_18.VcRd;

			tauTEd = getTauTEd();
			VplTRd = Eq6_28();
		}

		/// <summary>
		/// Skips the section lookups, so Section, BeamSection and Eq6_18 stay null.
		/// </summary>
		internal Eq6_28_VplTRd(double fy, double gammaM0, double vplRd, double tauTEd)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			VplRd = vplRd;
			this.tauTEd = tauTEd;
			VplTRd = Eq6_28();
		}

		private double Eq6_28()
		{
			if (Math.Abs(tauTEd) >= 0 && !double.IsNaN(tauTEd))
			{
				// Example: fy = 355, γM0 = 1.0 and τt,Ed = 41 give 41/204.96 ≈ 0.2, so VplTRd =
				// 0.8·VplRd. Unlike the square-root forms, this result turns negative rather than
				// NaN once |τt,Ed| exceeds (fy/√3)/γM0.
				return (1 - Math.Abs(tauTEd) / (Fy / Math.Sqrt(3) / GammaM0)) * VplRd;
			}
			else return double.NaN;
		}

		private double getTauTEd()
		{
			// A non-positive or NaN It, or a null or empty stress-point list, gives NaN.
			if (Section.It > 0 && !double.IsNaN(Section.It) && Section.StressPoints != null && Section.StressPoints.Count > 0)
			{
				List<double> result = new List<double>();
				// Seeding with 0 keeps the maximum at zero or above, and each stress point adds
				// its shear stress under TtEd as an absolute value.
				result.Add(0);

				foreach (StressPoint StressPoint in Section.StressPoints)
				{
					var tau = StressCalculator.GetTauTEd(Section, StressPoint, BeamSection.SectionalForce.TtEd);
					result.Add(Math.Abs(tau));
				}

				return result.Max();
			}
			else return double.NaN;
		}

		#endregion
	}
}
