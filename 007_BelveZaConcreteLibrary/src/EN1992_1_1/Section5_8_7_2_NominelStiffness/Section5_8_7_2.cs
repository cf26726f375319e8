/*
 * Computes the nominal flexural stiffness EI of a reinforced concrete section about either local
 * axis as Ki·Ecd·Ic + Ks·Es·Is. The constructor fixes the section, axial force, partial factors
 * and creep inputs. It rejects sections whose longitudinal reinforcement ratio is below 0.002 and
 * any tensile (positive) axial force. GetEIy and GetEIz only choose that axis's concrete and steel
 * second moments of area and pass them to the shared GetEI. GetEI combines design strength,
 * relative axial load, slenderness and effective creep into the concrete factor Ki.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section5_8_7_2_NominelStiffness
{
	/// <summary>
	/// Based on Eurocode 2: Design of concrete structures | 5.8.7.2 Nominal stiffness
	/// </summary>
	public class Section5_8_7_2
	{
		public Section5_8_7_2(IConcreteSection concreteSection, double NEd, double gammaC, double gammaCE, double RH, double t0, double alphaCC = 1.0)
		{
			this.concreteSection = concreteSection;
			this.NEd = NEd;
			GammaC = gammaC;
			GammaCE = gammaCE;
			AlphaCC = alphaCC;
			this.RH = RH;
			this.t0 = t0;
			// rho is total longitudinal bar area over gross concrete area. A section with no bars
			// gives rho = 0 and is rejected here, so later code can rely on at least one bar
			// existing.
			var Asl_sum = concreteSection.LongitudinalReinforcements.Sum(item => item.Rebar.As);
			rho = Asl_sum / concreteSection.Ac;
			if ((rho < 0.002))
			{
				throw new System.Exception($"Unknown nominel stiffness for reinforcement ratio = {rho} < 0.002");
			}

			// Compression is negative here, so any positive NEd is refused; zero passes.
			if (NEd > 0) throw new System.Exception($"Column is in tension NEd = {NEd}");
		}

		internal IConcreteSection concreteSection { get; }
		internal double NEd { get; }
		internal double GammaC { get; }
		internal double GammaCE { get; }
		internal double AlphaCC { get; }
		internal double RH { get; }
		internal double t0 { get; }
		internal double rho { get; }

		public double GetEIy(double M0Eqp_M0Ed_Ratio, double L0)
		{
			double Ic = concreteSection.GetIcY();
			double Is = concreteSection.GetIsY();
			return GetEI(Ic, Is, M0Eqp_M0Ed_Ratio, L0);
		}

		public double GetEIz(double M0Eqp_M0Ed_Ratio, double L0)
		{
			double Ic = concreteSection.GetIcZ();
			double Is = concreteSection.GetIsZ();
			return GetEI(Ic, Is, M0Eqp_M0Ed_Ratio, L0);
		}

		public double GetEcd()
		{
			return concreteSection.Material.Ecm / GammaCE;
		}

		private double GetEI(double Ic, double Is, double M0Eqp_M0Ed_Ratio, double L0)
		{
			//Eq 3.15 - design compressive strength
			var fcd = new Eq3_15_fcd(concreteSection.Material.fck, GammaC, AlphaCC);

			//Eq 5.37 - Relative axial load
			var n = System.Math.Abs(NEd) / (concreteSection.Ac * fcd.fcd);

			//Eq 5.38 - slenderness ratio
			var i = System.Math.Sqrt(Ic / concreteSection.Ac);
			var lambda = L0 / i;

			//Eq 5.40 - an effective creep ratio
			var fckInMPa = concreteSection.Material.fck / 1000000;
			// Uses fck in MPa; e.g. fck = 30 gives sqrt(1.5) ≈ 1.225.
			var f_phi = System.Math.Sqrt(fckInMPa / 20);
			// Capped at 0.2: n = 0.3 and lambda = 50 give 15/170 ≈ 0.088, while n = 0.7 and lambda
			// = 60 give 0.247, which is cut to 0.2.
			var f_n_lambda = System.Math.Min(n * lambda / 170, 0.2);
			var phi_eff_normal = Section3_1_4_Creep.Eq3_7_NonLinearCreepCoefficient(concreteSection, RH, t0, NEd);
			// The creep coefficient is scaled by the caller's ratio of quasi-permanent to design
			// first-order moment.
			var phi_eff = phi_eff_normal * M0Eqp_M0Ed_Ratio;
			// Continuing the example, phi_eff = 1.2 gives Ki = 1.225·0.088/2.2 ≈ 0.049.
			var Ki = f_phi * f_n_lambda / (1 + phi_eff);

			//Calculated secant modulus of concrete
			var Ecd = GetEcd();

			//Es is taken as 100% of Es becaue it is conservative, acc EN 1992-1 5.8.7.2 
			var Ks = 1;

			// Finding the smallest Es
			var selectedLongitudinalReinforcements = concreteSection.LongitudinalReinforcements.Select(item => item.Material.Es).Distinct().ToList();
			// The list is never empty because the constructor already rejected sections without
			// bars; the lowest bar modulus is used.
			var Es = selectedLongitudinalReinforcements.Min();

			//5.37 Nominel stiffness
			var EI = Ki * Ecd * Ic + Ks * Es * Is;
			return EI;
		}
	}
}
