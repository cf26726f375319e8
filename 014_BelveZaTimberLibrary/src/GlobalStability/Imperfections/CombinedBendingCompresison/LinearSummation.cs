/*
 * Checks a compressed member under biaxial bending by adding the compression stress ratio and both
 * bending stress ratios into one utilization. The constructor stores its inputs, validates them
 * with CheckInput and then runs Calculate, which reads ValidInput, so that order must hold.
 * Calculate builds stress calculators from the section and sectional forces, and design-resistance
 * calculators for both bending axes and for compression. It then sums the three ratios and
 * shortens the LaTeX formula when a bending term is zero. The final Calculated, Utilization and
 * ErrorMessage values are taken from the tuple returned by GetCalculationParameters, which runs
 * even for invalid input.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.StressCalculators;
using System;

namespace BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison
{
	public class LinearSummation : Eq_UtilizationBase, ITimberCalculation
	{
		public string Description { get; } = "Combined Bending and Compression - Linear summation";
		public bool ValidInput { get; private set; } = false;
		public int EquationNo { get; } = 1062;
		public string Equation { get; } = "Linear Summation";
		public LinearSummation(BeamSection beamSection, BeamParameters beamParameters, double gammaM, Eq_Kmod eq_Kmod)
		{
			this.BeamSection = beamSection;
			this.BeamParameters = beamParameters;
			this.GammaM = gammaM;
			this.Eq_kMod = eq_Kmod;


			ValidInput = CheckInput();

			Calculate();
		}

		public BeamSection BeamSection { get; }
		public BeamParameters BeamParameters { get; }
		public Eq_Kmod Eq_kMod { get; }
		public double GammaM { get; }


		public bool Calculated { get; private set; }
		public string ErrorMessage { get; private set; }

		public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmyd { get; private set; }
		public Eq2_17_DesignResistance Eq2_17_DesignResistanceFmzd { get; private set; }
		public Eq2_17_DesignResistance Eq2_17_DesignResistanceFc0d { get; private set; }
		public Eq_km_alpha Eq_km_alpha { get; private set; }
		public Eq_SigmaMyd Eq_SigmaMyd { get; private set; }
		public Eq_SigmaMzd Eq_SigmaMzd { get; private set; }
		public Eq_SigmaC0d Eq_SigmaC0d { get; private set; }

		public EquationType EquationType { get => EquationType.StabilityCheck; }

		/// <summary>
		/// This is the default three-term formula; Calculate replaces it with a two-term version
		/// when one bending stress is zero.
		/// </summary>
		private string _equationLatexString = @"\frac{\sigma_{c,0,d}}{f_{c,0,d}} + \frac{\sigma_{m,y,d}}{f_{m,y,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}}";
		public override string EquationLatexString { get { return _equationLatexString; } private protected set { _equationLatexString = value; } }

		private void Calculate()
		{
			if (ValidInput)
			{
				// Shortcuts
				var material = BeamSection.TimberMaterial.Type;
				var section = BeamSection.TimberSection;

				//Stress calculation
				Eq_SigmaMyd = BeamSection.TimberSection.GetStrongAxisBendingStressCalculator(BeamSection.SectionalForce.MyEd);
				// Fmy, fmz and Fc0d hold design stresses, not strengths; the matching strengths
				// are fk, fn and hp further down.
				double Fmy = Eq_SigmaMyd.Sigma;

				Eq_SigmaMzd = BeamSection.TimberSection.GetWeakAxisBendingStressCalculator(BeamSection.SectionalForce.MzEd);
				double fmz = Eq_SigmaMzd.Sigma;

				Eq_SigmaC0d = BeamSection.TimberSection.GetCompressionStressCalculator(BeamSection.SectionalForce.NEd);
				double Fc0d = Eq_SigmaC0d.Sigma;

				//beam design resistance calculations
				//strong axis design resistance
				Eq_kh kh = Eq_kh.GetEq_kh(section, BeamSection.TimberMaterial, BelveZa.Timber.Library.Enums.LoadType.StrongAxisBending);
				// Eq_km_alpha stays null for a beam without tapering properties, and it is only
				// passed to the strong-axis resistance.
				if (BeamParameters.TaperingProperties != null)
				{
					Eq_km_alpha = Eq_km_alpha.GetEq_km_alpha(BeamParameters.TaperingProperties, BeamSection.TimberMaterial, BeamSection.SectionalForce, GammaM, Eq_kMod);
				}
				var strongbendingValues = BeamSection.TimberMaterial.GetBendingStrength(true);
				// Item1 of the bending-strength tuple is the characteristic strength, and Item2
				// goes where the compression call passes its characteristic symbol.
				Eq2_17_DesignResistanceFmyd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, strongbendingValues.Item1, kh.kh, "f_{m,y,d}", strongbendingValues.Item2, Eq_km_alpha);

				//weak axis design resistance
				kh = Eq_kh.GetEq_kh(section, BeamSection.TimberMaterial, BelveZa.Timber.Library.Enums.LoadType.WeakAxisBending);
				var weakbendingValues = BeamSection.TimberMaterial.GetBendingStrength(false);
				Eq2_17_DesignResistanceFmzd = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, weakbendingValues.Item1, kh.kh, "f_{m,z,d}", weakbendingValues.Item2);

				//compression design resistance
				Eq2_17_DesignResistanceFc0d = Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fc0k, "f_{c,0,d}", "f_{c,0,k}");

				//buckling verification
				double fk = Eq2_17_DesignResistanceFmyd.Rd;
				double fn = Eq2_17_DesignResistanceFmzd.Rd;
				double hp = Eq2_17_DesignResistanceFc0d.Rd;


				// Absolute values make the sign of each stress irrelevant. For example, σc = −5
				// with fc0d = 10, σmy = 6 with fmyd = 20, and σmz = 0 give 0.5 + 0.3 + 0 = 0.8.
				Utilization = Math.Abs(Fc0d) / hp + Math.Abs(Fmy) / fk + Math.Abs(fmz) / fn;

				//change differentiate equation if there is no weak axis moment
				if (fmz == 0)
				{
					EquationLatexString = @"\frac{\sigma_{c,0,d}}{f_{c,0,d}} + \frac{\sigma_{m,y,d}}{f_{m,y,d}}";
				}
				// If both bending stresses are zero, this later assignment wins.
				if (Fmy == 0)
				{
					EquationLatexString = @"\frac{\sigma_{c,0,d}}{f_{c,0,d}} + \frac{\sigma_{m,z,d}}{f_{m,z,d}}";
				}

			}
			// This also runs when the input is invalid, so the three result properties are set in
			// every case.
			var parameters = this.GetCalculationParameters("Combined bending and compression is not checked");
			Calculated = parameters.validInput;
			Utilization = parameters.utilization;
			ErrorMessage = parameters.errorMessage;
		}

		private bool CheckInput()
		{
			if (GammaM <= 0) return false;
			if (BeamSection == null) return false;
			if (BeamSection.TimberSection == null) return false;
			// Compression is negative in this convention, so a zero or tensile axial force
			// disables the check.
			if (BeamSection.SectionalForce.NEd >= 0) return false;
			// Only one of the two axes needs a positive bending strength.
			if (BeamSection.TimberMaterial.GetBendingStrength(true).Item1 <= 0 && BeamSection.TimberMaterial.GetBendingStrength(false).Item1 <= 0) return false;
			if (BeamSection.TimberMaterial.fc0k <= 0) return false;
			// Pure compression with no moment about either axis is rejected.
			if (BeamSection.SectionalForce.MyEd == 0 && BeamSection.SectionalForce.MzEd == 0) return false;
			return true;
		}

	}
}
