/*
 * Performs the linear summation of compression and biaxial bending ratios for the fire situation.
 * The constructor gets a reduced fire section from the given Section4_2_2Base before validation,
 * so that CheckInput can inspect both the original section and the fire section. Stresses use the
 * geometry of the fire section with the original sectional forces. Strengths come from the fire
 * section's material, with kModfi fixed at 1.0 and GammaMfi as the partial factor. After Calculate
 * has run, GetRelevantStrengthCalculations exposes the strength calculators that contributed a
 * nonzero term.
 */
using System;
using System.Collections.Generic;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.StressCalculators;
using GarveZa.Library;


namespace BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison
{
	public class LinearSummationFire : Eq_UtilizationBase, ITimberCalculationFire
	{
		/// <summary>
		/// kModfi is a constant 1.0 and is passed to every design-strength calculator in place of a
		/// kmod object.
		/// </summary>
		public double kModfi { get; } = 1.0;
		public string Description { get; } = "Combined Bending and Compression - Linear summation";
		public bool ValidInput { get; private set; } = false;
		public int EquationNo { get; } = 3062;
		public string Equation { get; } = "Linear Summation";
		public LinearSummationFire(BeamSection beamSection, BeamParameters beamParameters, double gammaM, Section4_2_2Base reducedTimberSectionCalculator)
		{
			this.BeamSection = beamSection;
			this.BeamParameters = beamParameters;
			this.GammaMfi = gammaM;
			// The fire section must exist before CheckInput runs, because CheckInput tests it for
			// null and for positive strengths.
			this.BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire(beamSection);

			ValidInput = CheckInput();

			Calculate();
		}

		public BeamSection BeamSection { get; }
		public BeamParameters BeamParameters { get; }
		public BeamSection BeamSectionFire { get; }
		public double GammaMfi { get; }


		public bool Calculated { get; private set; }
		public string ErrorMessage { get; private set; }

		public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmyd20 { get; private set; }
		public Eq2_1_DesignStrength Eq2_1_DesignStrengthFmzd20 { get; private set; }
		public Eq2_1_DesignStrength Eq2_1_DesignStrengthFc0d20 { get; private set; }
		public Eq_km_alpha_Fire Eq_km_alpha { get; private set; }
		public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
		public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
		public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }

		public EquationType EquationType { get => EquationType.FireStabilityCheck; }

		/// <summary>
		/// This is the default three-term formula with strengths subscripted 20,fi; Calculate drops
		/// a bending term when its stress is zero.
		/// </summary>
		private string _equationLatexString = @"\frac{\sigma_{c,0,d}}{f_{c,0,d,20,fi}} + \frac{\sigma_{m,y,d}}{f_{m,y,d,20,fi}} + \frac{\sigma_{m,z,d}}{f_{m,z,d,20,fi}}";
		public override string EquationLatexString { get { return _equationLatexString; } private protected set { _equationLatexString = value; } }

		private void Calculate()
		{
			if (ValidInput)
			{
				// Shortcuts
				var material = BeamSection.TimberMaterial.Type;
				var section = BeamSection.TimberSection;

				//Stress calculation
				var strongAxisBendingValues = BeamSectionFire.TimberMaterial.GetBendingStrength(true, true);
				var weakAxisBendingValues = BeamSectionFire.TimberMaterial.GetBendingStrength(false, true);
				// Section properties come from the reduced fire section, but the moments and axial
				// force come from the original BeamSection.
				Eq_SigmaMyd = BeamSectionFire.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
				Eq_SigmaMzd = BeamSectionFire.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
				Eq_SigmaC0d = BeamSectionFire.TimberSection.GetCompressionStressCalculator(BeamSection.SectionalForce.NEd);

				//beam design resistance calculations
				//strong axis design resistance
				Eq_kh kh = Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.StrongAxisBending);
				if (BeamParameters.TaperingProperties != null)
				{
					// The tapered-beam factor uses the original material and sectional forces and
					// takes no kmod. It stays null without tapering properties and only feeds the
					// strong-axis strength.
					Eq_km_alpha = Eq_km_alpha_Fire.GetEq_km_alpha(BeamParameters.TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaMfi);
				}
				Eq2_1_DesignStrengthFmyd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, strongAxisBendingValues.Item1, kh.kh, "f_{m,y,d,20,fi}", strongAxisBendingValues.Item2, Eq_km_alpha);

				//weak axis design resistance
				kh = Eq_kh.GetEq_kh(BeamSectionFire.TimberSection, BeamSectionFire.TimberMaterial, LoadType.WeakAxisBending);
				Eq2_1_DesignStrengthFmzd20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, weakAxisBendingValues.Item1, kh.kh, "f_{m,z,d,20,fi}", weakAxisBendingValues.Item2);

				//compression design resistance
				Eq2_1_DesignStrengthFc0d20 = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.fc0k20, "f_{c,0,d,20,fi}", "f_{c,0,k,20}");

				//buckling verification
				double Fmy = Eq_SigmaMyd.Sigma;
				double fmz = Eq_SigmaMzd.Sigma;
				double Fc0d = Eq_SigmaC0d.Sigma;
				double fk = Eq2_1_DesignStrengthFmyd20.fdfi;
				double fn = Eq2_1_DesignStrengthFmzd20.fdfi;
				double hp = Eq2_1_DesignStrengthFc0d20.fdfi;

				// This is the same sum as in the normal check. For example, σc = −4 with fc0d =
				// 16, σmy = 9 with fmyd = 30, and σmz = 2 with fmzd = 20 give 0.25 + 0.3 + 0.1 =
				// 0.65.
				Utilization = Utilization = Math.Abs(Fc0d) / hp + Math.Abs(Fmy) / fk + Math.Abs(fmz) / fn;

				//change differentiate equation if there is no weak axis moment
				if (fmz == 0)
				{
					EquationLatexString = @"\frac{\sigma_{c,0,d}}{f_{c,0,d,20,fi}} + \frac{\sigma_{m,y,d}}{f_{m,y,d,20,fi}}";
				}
				// If both bending stresses are zero, this later assignment wins.
				if (Fmy == 0)
				{
					EquationLatexString = @"\frac{\sigma_{c,0,d}}{f_{c,0,d,20,fi}} + \frac{\sigma_{m,z,d}}{f_{m,z,d,20,fi}}";
				}
			}
			var parameters = this.GetCalculationParameters("Combined bending and compression is not checked");
			Calculated = parameters.validInput;
			Utilization = parameters.utilization;
			ErrorMessage = parameters.errorMessage;
		}

		private bool CheckInput()
		{
			if (GammaMfi <= 0) return false;
			if (BeamSection == null) return false;
			if (BeamSection.TimberSection == null) return false;
			// A negative NEd, meaning compression, is required.
			if (BeamSection.SectionalForce.NEd >= 0) return false;
			if (BeamSection.TimberMaterial.fc0k20 <= 0) return false;
			if (BeamSection.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0) return false;
			if (BeamSection.TimberMaterial.fc0k <= 0) return false;
			if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0) return false;

			if (GammaMfi <= 0) return false;
			// The fire section checks repeat the section and strength checks on the reduced
			// material.
			if (BeamSectionFire == null) return false;
			if (BeamSectionFire.TimberSection == null) return false;
			if (BeamSectionFire.TimberMaterial.fc0k20 <= 0) return false;
			if (BeamSectionFire.TimberMaterial.GetBendingStrength(true, false).Item1 <= 0 && BeamSectionFire.TimberMaterial.GetBendingStrength(false, false).Item1 <= 0) return false;
			if (BeamSectionFire.TimberMaterial.fc0k <= 0) return false;
			return true;
		}
		/// <summary>
		/// Lists the strength calculators to report. A bending calculator is added only when it
		/// exists and its stress is nonzero, and the compression calculator is added whenever it
		/// exists. Invalid input creates no calculators, so the list comes back empty. If a stress
		/// calculator is null, the lifted comparison null != 0 is true, so only the presence of the
		/// strength calculator decides.
		/// </summary>
		public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
		{
			List<Eq2_1_DesignStrength> FireCalculations = new List<Eq2_1_DesignStrength>();
			if(Eq2_1_DesignStrengthFmyd20 != null && Eq_SigmaMyd?.Sigma != 0) FireCalculations.Add(Eq2_1_DesignStrengthFmyd20);
			if(Eq2_1_DesignStrengthFmzd20 != null && Eq_SigmaMzd?.Sigma != 0) FireCalculations.Add(Eq2_1_DesignStrengthFmzd20);
			if (Eq2_1_DesignStrengthFc0d20 != null) FireCalculations.Add(Eq2_1_DesignStrengthFc0d20);

			return FireCalculations;
		}

	}
}
