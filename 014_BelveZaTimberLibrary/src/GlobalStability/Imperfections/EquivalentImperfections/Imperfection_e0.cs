/*
 * Derives the equivalent geometric imperfection amplitude e0 for buckling about the strong or weak
 * axis, together with a global buckling utilization. Factory methods choose the axis, and the
 * constructor runs Calculate. Calculate computes the characteristic resistances NRk and MRk,
 * BetaC, AlphaUltk from a compression check, and the Ayrton–Perry reduction and slenderness, and
 * then e0. When AlphaCr exceeds 10 this path is skipped, Lambda stays null and Utilization is 0.
 * Otherwise a SimpleGlobalBucklingUtilization supplies the utilization, and Calculated becomes
 * true only if that value is a number.
 */
using System;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Enums;
using GarveZa.Library;

namespace BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections
{
	public class Imperfection_e0
	{
		public static Imperfection_e0 GetStrongAxisCalculator(BeamSection beamSection, BeamParameters beamParameters, TimberMaterial material, double alhapa_cr, double gamma, Eq_Kmod kmod)
		{
			return new Imperfection_e0(beamSection, beamParameters, material, alhapa_cr, gamma, kmod);
		}

		public static Imperfection_e0 GetWeakAxisCalculator(BeamSection beamSection, BeamParameters beamParameters, TimberMaterial material, double alhapa_cr, double gamma, Eq_Kmod kmod)
		{
			return new Imperfection_e0(beamSection, beamParameters, material, alhapa_cr, gamma, kmod, false);
		}

		public bool Calculated { get; private protected set; } = false;
		public string Description { get; } = "In-Plane Buckling – Equivalent Unique Global and Local Imperfections";

		public double NRk { get;  private protected set; } = double.NaN;
		public double MRk { get; private protected set; } = double.NaN;
		public string EquationNo { get; } = "Equivalent Unique Geometrical Imperfections";

		/// <summary>
		/// This constructor runs no calculation, so Calculated stays false and NRk and MRk stay
		/// NaN.
		/// </summary>
		public Imperfection_e0()
		{
		}
		internal Imperfection_e0(BeamSection beamSection, BeamParameters beamParameters, TimberMaterial material, double alhapa_cr, double gammaM, Eq_Kmod kmod, bool isStrongAxis = true)
		{
			this.BeamSection = beamSection;
			this.Material = material;
			this.AlphaCr = alhapa_cr;
			this.GammaM = gammaM;
			this.Eq_kMod = kmod;
			this.BeamParameters = beamParameters;
			this.IsStrongAxis = isStrongAxis;

			Calculate();

            // Above 10 no buckling utilization object is built, so the stability LaTeX method
            // returns an empty string.
            if (AlphaCr > 10)
            {
                this.Utilization = 0.0;
            }
            else
            {
				SimpleGlobalBucklingUtilization = new SimpleGlobalBucklingUtilization(Chi, GammaM, Eq_kMod.kMod, AlphaUltk);
				Utilization = SimpleGlobalBucklingUtilization.Utilization;
			}
			// A NaN utilization, for instance from a NaN AlphaUltk, leaves Calculated false.
			if (!double.IsNaN(Utilization))
			{
				this.Calculated = true;
			}
		}

		public double GammaM { get; private protected set; }
		public double AlphaCr { get; private protected set; }
		public Eq_Kmod Eq_kMod { get; }

		private BeamSection BeamSection { get; }
		private BeamParameters BeamParameters { get; }
		private TimberMaterial Material { get; }
		private bool IsStrongAxis { get; }

		public double e0 { get; private protected set; }
		public double AlphaUltk { get; private protected set; }
		public virtual SimpleGlobalBucklingUtilization SimpleGlobalBucklingUtilization { get; private protected set; }
		public AyrtonPerry Chi { get; private protected set; }
		public RelativeSlenderness Lambda { get; private protected set; }
		public double BetaC { get; private protected set; }
		public virtual EquationType EquationType { get => EquationType.StabilityCheck; }
		public virtual double Utilization { get; private protected set; }

		public virtual string GetEquationLatexStringWithResults(IUnitConverter<GarveZa.Library.Units.Lenght> geometryConverter)
		{
            // The only difference between the two axes is the moment symbol, M_y or M_z; e0 is
            // formatted through the length converter.
            if (IsStrongAxis) return $"e_{{0}} = \\beta_{{c}} (\\overline{{\\lambda}} - 0.3) \\frac{{M_{{y,Rk}}}}{{N_{{Rk}}}} \\frac{{1 - \\chi  \\overline{{\\lambda}}^2 / (\\gamma_{{M1}} / k_{{mod}})}}{{1 - \\chi \\overline{{\\lambda}}^2}} = {geometryConverter.GetDisplayString(this.e0, true)}";
			else return $"e_{{0}} = \\beta_{{c}} (\\overline{{\\lambda}} - 0.3) \\frac{{M_{{z,Rk}}}}{{N_{{Rk}}}} \\frac{{1 - \\chi  \\overline{{\\lambda}}^2 / (\\gamma_{{M1}} / k_{{mod}})}}{{1 - \\chi \\overline{{\\lambda}}^2}} = {geometryConverter.GetDisplayString(this.e0, true)}";
		}

		public virtual string GetLambdaEquationLatexStringWithResults()
		{
			// ",op" is removed before "op" so that no stray comma is left behind. This method
			// needs a non-null Lambda, which only exists when AlphaCr is 10 or less.
			string lambdaLaTex = Lambda.GetEquationLatexStringWithResults().Replace(",op", "").Replace("op", "");
			return lambdaLaTex;
		}

		public virtual string GetStabilityCheckEquationLatexStringWithResults(IUnitConverter<GarveZa.Library.Units.Number> unitConverter = null)
		{
			// This returns an empty string when no stability utilization was built.
			return SimpleGlobalBucklingUtilization?.GetEquationLatexStringWithResults(unitConverter) ?? string.Empty;
		}


		private protected virtual void Calculate()
		{
            if (this.AlphaCr > 10)
            {
				this.Lambda = null;
			}
            else
            {
				// A partial factor of 1 yields characteristic values, and NRk is Rk multiplied by
				// the gross area A.
				this.NRk = Eq2_17_DesignResistance.GetDesignResistanceCalulator(1, Eq_kMod.kMod, this.BeamSection.TimberMaterial.fc0k, "f_{c,0,d}", "f_{c,0,k}").Rk * this.BeamSection.TimberSection.A;

				if (IsStrongAxis)
				{
					var bendingStrength = BeamSection.TimberMaterial.GetBendingStrength(true);
					// kh is fixed at 1.0 here, and the strength is multiplied by the elastic
					// section modulus about the chosen axis.
					MRk = Eq2_17_DesignResistance.GetDesignResistanceCalulator(1, Eq_kMod.kMod, bendingStrength.Item1, 1.0, "f_{m,y,d}", bendingStrength.Item2).Rk * BeamSection.TimberSection.Wely;
				}
				else if (!IsStrongAxis)
				{
					var bendingStrength = BeamSection.TimberMaterial.GetBendingStrength(false);
					MRk = Eq2_17_DesignResistance.GetDesignResistanceCalulator(1, Eq_kMod.kMod, bendingStrength.Item1, 1.0, "f_{m,z,d}", bendingStrength.Item2).Rk * BeamSection.TimberSection.Welz;
				}
				else throw new Exception($"Buckling axis {IsStrongAxis} is not set");

				this.BetaC = Section6_3_2_BetaCFactor.GetBetaCFactor(this.Material.Type);
				this.AlphaUltk = getAlphaUltk();
				this.Chi = new AyrtonPerry(this.BeamSection, this.AlphaCr, this.AlphaUltk);

				double chi = this.Chi.Chi;
				this.Lambda = this.Chi.Lambda;

				// A slenderness of 0.3 or less gives a zero amplitude.
				if (Lambda.Lambda <= 0.3)
				{
					this.e0 = 0.0;
				}
				else
				{
					if (MRk == double.NaN || NRk == double.NaN) throw new Exception("Characteristic resistance is NaN");

					// Example: BetaC = 0.1, λ = 0.8, MRk/NRk = 0.05, χ = 0.7, GammaM = 1.3 and
					// kMod = 0.8. Then χλ² = 0.448 and 0.448 / 1.625 = 0.276, so the last factor
					// is 0.724 / 0.552 = 1.312, and e0 = 0.05 × 0.05 × 1.312 ≈ 0.00328 in the
					// units of MRk/NRk.
					this.e0 = BetaC * (this.Lambda.Lambda - 0.3) * this.MRk / this.NRk * (1.0 - chi * Math.Pow(this.Lambda.Lambda, 2.0) / (this.GammaM / Math.Min(1, this.Eq_kMod.kMod))) / (1.0 - chi * Math.Pow(this.Lambda.Lambda, 2.0));

					// A negative amplitude aborts the calculation with an exception.
					if (e0 < 0) throw new Exception("Negative amplitude");
				}
			}
		}

		/// <summary>
		/// AlphaUltk is 1 / (compression utilization × kMod), where the compression check uses a
		/// partial factor of 1. For example, a utilization of 0.4 and a kMod of 0.8 give 1 / 0.32 =
		/// 3.125. A product that is NaN or not positive gives NaN.
		/// </summary>
		private double getAlphaUltk()
		{
			var calc = GetCompressionCheck();
			double calculationResult = calc.Utilization * Eq_kMod.kMod;
			if (!double.IsNaN(calculationResult) && calculationResult > 0)
			{
				double alhapaUltk = 1 / calculationResult;
				return alhapaUltk;
			}
			else return double.NaN;
		}

		/// <summary>
		/// Derived classes can override this to supply a different compression check for AlphaUltk.
		/// </summary>
		private protected virtual ITimberCalculation GetCompressionCheck()
		{
			return new Section6_1_4(BeamSection, 1,Eq_kMod);
		}
	}
}
