/*
 * Computes the Eq. 6.27 shear resistance reduced for combined St. Venant and warping torsion. The
 * square-root factor of Eq. 6.26, minus |τw,Ed| over (fy/√3)/γM0, is multiplied by VplRd. The
 * beam-section constructor takes VplRd from Eq6_18_VcRd and decides whether warping stresses can
 * be computed. It then takes the largest absolute τt,Ed and τw,Ed over all stress points.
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

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear
{
	public class Eq6_27_VplTRd : IEq_VplTRd
	{
		#region Properties

		public string EquationRtfString { get; } = "VplTRd = x * VplRd";
		public string EquationLatexString { get; } = @"V_{pl,T,Rd} = \left[\sqrt{1 - \frac{\tau_{t,Ed}}{" + 1.25.ToString("N2") + @"\cdot (f_y / \sqrt{3}) / \gamma_{M0}}} - \frac{\tau_{w,Ed}}{(f_y / \sqrt{3}) / \gamma_{M0}}\right] \cdot V_{pl,Rd}";
		public string EquationNo { get; } = "Eq. 6.27";
		
		public double Fy { get; }
		public double GammaM0 { get; }
		public Section Section { get; }
		public BeamSection BeamSection { get; }
		public double TtEd { get; }
		public double TwEd { get; }
		public double tauTEd { get; }
		public double tauWEd { get; }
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

		internal Eq6_27_VplTRd(double fy, BeamSection beamSection, double gammaM0)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			BeamSection = beamSection;
			Section = BeamSection.Section;

			Eq6_18 = new Eq6_18_VcRd(Fy, GammaM0, Section.Av_Z);
			VplRd = Eq6_18.VcRd;

			// Warping shear is evaluated only when every stress point has a numeric SOmega.
			if (beamSection.Section.StressPoints.All(item => !double.IsNaN(item.SOmega)))
			{
				TtEd = BeamSection.SectionalForce.TtEd;
				TwEd = BeamSection.SectionalForce.TwEd;
				tauWEd = GetAbsTauWEd();
			}
			else
			{
				// Otherwise the warping torque is added to TtEd, and both TwEd and τw,Ed are set
				// to zero, so the whole torque is checked as St. Venant shear.
				TtEd = BeamSection.SectionalForce.TtEd + BeamSection.SectionalForce.TwEd;
				TwEd = 0;
				tauWEd = 0;
			}
			// Must follow the branch above, because GetAbsTauTEd reads TtEd, which the branch
			// sets.
			tauTEd = GetAbsTauTEd();
			VplTRd = Eq6_27();
		}

		/// <summary>
		/// Skips the section lookups, so TtEd, TwEd, Section, BeamSection and Eq6_18 keep their
		/// defaults.
		/// </summary>
		internal Eq6_27_VplTRd(double fy, double gammaM0, double vplRd, double tauTEd, double tauWEd)
		{
			Fy = fy;
			GammaM0 = gammaM0;
			VplRd = vplRd;
			this.tauTEd = tauTEd;
			this.tauWEd = tauWEd;
			VplTRd = Eq6_27();
		}

		private double Eq6_27()
		{
			if (Math.Abs(tauTEd) >= 0 && !double.IsNaN(tauTEd) && Math.Abs(tauWEd) >= 0 && !double.IsNaN(tauWEd))
			{
				// Example: fy = 355, γM0 = 1.0 and τt,Ed = 64.05 give √0.75 ≈ 0.866. Then τw,Ed =
				// 20.5 subtracts 20.5/204.96 ≈ 0.1, leaving about 0.766·VplRd. A NaN in either
				// stress gives NaN.
				return (Math.Sqrt(1 - Math.Abs(tauTEd) / (1.25 * (Fy / Math.Sqrt(3)) / GammaM0)) - Math.Abs(tauWEd) / (Fy / Math.Sqrt(3) / GammaM0)) * VplRd;
			}
			else return double.NaN;
		}
		private double GetAbsTauTEd()
		{
			if (Section.It > 0 && !double.IsNaN(Section.It) && Section.StressPoints != null && Section.StressPoints.Count > 0)
			{
				List<double> result = new List<double>();
				// The seed 0 keeps the maximum at zero or above, and makes it 0 if every stress
				// point yields 0.
				result.Add(0);

				foreach (StressPoint StressPoint in Section.StressPoints)
				{
					var tauTEd = StressCalculator.GetTauTEd(Section, StressPoint, TtEd);
					result.Add(Math.Abs(tauTEd));
				}
				return result.Max();
			}
			else return double.NaN;
		}
		private double GetAbsTauWEd()
		{
			// A non-positive or NaN Iw gives NaN, which makes VplTRd NaN in the SOmega branch.
			if (Section.Iw > 0 && !double.IsNaN(Section.Iw) && Section.StressPoints != null && Section.StressPoints.Count > 0)
			{
				List<double> result = new List<double>();
				result.Add(0);

				foreach (StressPoint StressPoint in Section.StressPoints)
				{
					var tauWEd = StressCalculator.GetTauWEd(Section, StressPoint, TwEd);
					result.Add(Math.Abs(tauWEd));
				}
				return result.Max();
			}
			else return double.NaN;
		}

		#endregion
	}
}
