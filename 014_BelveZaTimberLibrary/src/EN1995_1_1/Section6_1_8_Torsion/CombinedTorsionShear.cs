/*
 * Checks a timber section for torsion alone and for torsion combined with shear about y and z.
 * CombinedTorsionShear picks cracking factors based on the material type and asks the section for
 * torsion and shear stress calculators. It derives design shear strengths and passes them, with
 * the shape factor from Eq6_15_kShape, to Eq_CombinedTorsionShearUtilization.
 * Eq6_14_TorsionUtilization is the torsion-only counterpart used by Section6_1_8, and both
 * utilization classes take kShape, which depends only on section geometry. The utilization classes
 * validate their arguments in the constructor and throw on NaN input, on a non-positive resistance
 * and on a non-positive shape factor.
 */
using System;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion
{
    /// <summary>
    /// All work happens in the constructor, so the public results always reflect the inputs given
    /// there.
    /// </summary>
    public class CombinedTorsionShear : Models.ITimberCalculation
    {
        public Models.BeamSection BeamSection { get; }

        public Section3_1_MaterialProperties.Eq_Kmod Eq_kMod { get; }

        public double GammaM { get; }

        public double Utilization { get; private set; }

        public bool Calculated { get; private set; }
        public string ErrorMessage { get; private set; }

        public string Description { get; } = "Combined Torsion and Shear";
        public bool ValidInput { get; } = false;
        public int EquationNo { get; } = 1041;
        public Section2_4_3_DesignResistance.Eq2_17_DesignResistance Eq2_17_DesignResistance { get; private set; }
        public Section2_4_3_DesignResistance.Eq2_17_DesignResistance Eq2_17_DesignResistance_ZAxis { get; private set; }
        public StressCalculators.Eq_Tau_torD Eq_Tau_tor_d { get; private set; }
        public StressCalculators.Eq_TauD Eq_TauYD { get; private set; }
        public StressCalculators.Eq_TauD Eq_TauZD { get; private set; }
        public Eq_CombinedTorsionShearUtilization Eq_CombinedTorsionShearUtilization { get; private set; }
        public Eq6_15_kShape Eq6_15_KShape { get; private set; }
        /// <summary>
        /// Cracking factor applied to the shear stress. For LVL it is the flatwise value paired
        /// with VyEd; for other materials it is the single value used for both axes.
        /// </summary>
        public double kcr { get; }
        /// <summary>
        /// Edgewise cracking factor for LVL, paired with VzEd. For other materials it keeps its
        /// default of zero and is not read.
        /// </summary>
        public double kcrEdge { get; }
        public Enums.EquationType EquationType { get => Enums.EquationType.CrossSectionCheck; }

        public CombinedTorsionShear(Models.BeamSection beamSection,
            double gammaM,
            Section3_1_MaterialProperties.Eq_Kmod eq_Kmod,
            Enums.DesignCode designCode,
            bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation)
        {
            BeamSection = beamSection;
            GammaM = gammaM;
            Eq_kMod = eq_Kmod;

            // LVL has separate flatwise and edgewise shear strengths, so each gets its own kcr
            // from the design code. Other materials use the single fvk.
            if (beamSection.TimberMaterial.Type == Enums.MaterialType.LVL)
            {
                kcrEdge = designCode.GetKcr(fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, beamSection.TimberMaterial.fvkEdge);
                kcr = designCode.GetKcr(fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, beamSection.TimberMaterial.fvkFlat);
            }
            else
                kcr = designCode.GetKcr(fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, beamSection.TimberMaterial.fvk);

            // Calculate does not consult ValidInput, so the calculators and the utilization are
            // built for any input.
            ValidInput = CheckInput();
            Calculate();
        }

        private void Calculate()
        {
            // kShape depends only on the section geometry and feeds the torsion term of the
            // combined equation.
            Eq6_15_KShape = new(BeamSection.TimberSection);

            // The torsional stress tau_tor_d comes from MxEd through the section's own calculator.
            Eq_Tau_tor_d = BeamSection.TimberSection.GetTorsionStressCalculator(BeamSection.SectionalForce.MxEd);

            if (BeamSection.TimberMaterial.Type == Enums.MaterialType.LVL)
            {
                // VyEd is paired with the flatwise factor kcr and VzEd with the edgewise factor
                // kcrEdge. This matches the flatwise and edgewise resistances built below.
                Eq_TauYD = BeamSection.TimberSection.GetShearStressCalculator(BeamSection.SectionalForce.VyEd, kcr);
                Eq_TauZD = BeamSection.TimberSection.GetShearStressCalculator(BeamSection.SectionalForce.VzEd, kcrEdge);

                // Two design resistances are built, from fvkFlat and from fvkEdge. Their LaTeX
                // names mark them as y and z so the printed equation can tell them apart.
                Eq2_17_DesignResistance = Section2_4_3_DesignResistance.Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fvkFlat,
                    "f_{y,vd}", "f_{vk,Flat}");

                Eq2_17_DesignResistance_ZAxis = Section2_4_3_DesignResistance.Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fvkEdge,
                    "f_{z,vd}", "f_{vk,Edge}");
                // The y resistance is passed as fvd and the z resistance as fvd_z; the torsion
                // term then uses the smaller of the two.
                this.Eq_CombinedTorsionShearUtilization = new(Eq_Tau_tor_d.tau_tor_d, Eq_TauYD.tau_d, Eq_TauZD.tau_d,
                    Eq6_15_KShape.kShape, Eq2_17_DesignResistance.Rd, Eq2_17_DesignResistance_ZAxis.Rd);
            }
            else
            {
                Eq_TauYD = BeamSection.TimberSection.GetShearStressCalculator(BeamSection.SectionalForce.VyEd, kcr);
                Eq_TauZD = BeamSection.TimberSection.GetShearStressCalculator(BeamSection.SectionalForce.VzEd, kcr);

                // Non-LVL material has a single shear strength, so one resistance serves both
                // axes.
                Eq2_17_DesignResistance = Section2_4_3_DesignResistance.Eq2_17_DesignResistance.GetDesignResistanceCalulator(GammaM, Eq_kMod.kMod, BeamSection.TimberMaterial.fvk,
                    "f_{vd}", "f_{vk}");

                // Passing the same Rd twice makes fvd equal to fvd_z. Neither label branch in
                // Eq_CombinedTorsionShearUtilization is then taken, so the printed equation keeps
                // plain f_{vd} labels.
                this.Eq_CombinedTorsionShearUtilization = new(Eq_Tau_tor_d.tau_tor_d, Eq_TauYD.tau_d, Eq_TauZD.tau_d,
                    Eq6_15_KShape.kShape, Eq2_17_DesignResistance.Rd, Eq2_17_DesignResistance.Rd);
            }

            Utilization = Eq_CombinedTorsionShearUtilization.Utilization;

            (Calculated, Utilization, ErrorMessage) = Models.ITimberCalculationExtensions.GetCalculationParameters(this, "Combined torsion and shear is not checked");

            // The two shear-stress calculators share one type, so they are tagged y and z to tell
            // their equations apart.
            Eq_TauYD.SetEquationLatexStringWithDelimiter("y");
            Eq_TauZD.SetEquationLatexStringWithDelimiter("z");
        }
        private bool CheckInput()
        {
            if (GammaM <= 0)
                return false;

            // Torsion is the defining load here, so a zero MxEd rejects the input. Shear only has
            // to be present in at least one direction.
            if (BeamSection.SectionalForce.MxEd == 0)
                return false;

            if (BeamSection.SectionalForce.VyEd == 0 && BeamSection.SectionalForce.VzEd == 0)
                return false;

            if (BeamSection == null)
                return false;

            if (BeamSection.TimberSection == null)
                return false;

            // The input is rejected only when both the GetShearStrength(true) and the
            // GetShearStrength(false) values are non-positive.
            if (BeamSection.TimberMaterial.GetShearStrength(true).value <= 0 && BeamSection.TimberMaterial.GetShearStrength(false).value <= 0)
                return false;

            return true;
        }
    }
    /// <summary>
    /// Torsion-only utilization: the absolute torsional stress divided by kShape times fvd.
    /// </summary>
    public class Eq6_14_TorsionUtilization : Models.Eq_UtilizationBase
    {
        public string Equation { get; } = "Eq. 6.14";

        public override string EquationLatexString { get; private protected set; } =
            @"\frac{\tau_{tor,d}}{k_{shape} \cdot f_{vd}}";

        /// <summary>
        /// The constructor throws on NaN inputs and on non-positive kShape or fvd, so Calculate
        /// receives a positive divisor. A negative tau_tor_d is accepted.
        /// </summary>
        public Eq6_14_TorsionUtilization(double tau_tor_d, double kShape, double fvd)
        {
            if (double.IsNaN(tau_tor_d)) throw new Exception($"tau_tor_d is out of range - {tau_tor_d}");
            if (kShape <= 0 || double.IsNaN(kShape)) throw new Exception($"kShape is out of range - {kShape}");
            if (fvd <= 0 || double.IsNaN(fvd)) throw new Exception($"fvd is out of range - {fvd}");

            this.tau_tor_d = tau_tor_d;
            this.kShape = kShape;
            this.fvd = fvd;

            Calculate();
        }

        /// <summary>
        /// Torsional shear stress
        /// </summary>
        public double tau_tor_d { get; }
        /// <summary>
        /// Factor based on beam section dimensions
        /// </summary>
        public double kShape { get; }
        /// <summary>
        /// Designed resistance
        /// </summary>
        public double fvd { get; }
        private void Calculate()
        {
            if (!double.IsNaN(fvd) && fvd > 0)
            {
                // The absolute value makes the direction of the torsional moment irrelevant.
                // Example: tau_tor_d = -1.5, kShape = 1.2 and fvd = 2.5 give 1.5 / 3.0 = 0.5.
                Utilization = Math.Abs(tau_tor_d) / (kShape * fvd);
            }
            else
            {
                Utilization = double.NaN;
            }
        }
    }
    /// <summary>
    /// Shape factor for torsion, taken from the section geometry. Only rectangular and circular
    /// sections are accepted.
    /// </summary>
    public class Eq6_15_kShape
    {
        public string Equation { get; } = "Eq. 6.15";
        public Eq6_15_kShape(Models.TimberSection.ITimberSection timberSection)
        {
            TimberSection = timberSection;

            // Other section types are rejected here, before Calculate runs.
            if (TimberSection is not Models.TimberSection.RectangularTimberSection &&
                TimberSection is not Models.TimberSection.CircularTimberSection)
                throw new Exception($"TimberSection is unknown type - {TimberSection.GetType()}");

            Calculate();
        }
        /// <summary>
        /// The smaller section dimension
        /// </summary>
        public double b { get; private set; }
        /// <summary>
        /// The larger section dimension
        /// </summary>
        public double h { get; private set; }
        public double kShape { get; private set; }
        /// <summary>
        /// Gets a value indicating which type of the timber section
        /// </summary>
        public Models.TimberSection.ITimberSection TimberSection { get; }
        private void Calculate()
        {
            if (TimberSection is Models.TimberSection.RectangularTimberSection rect)
            {
                // b and h are ordered by size, so the result does not depend on which side is
                // called height and which width.
                b = Math.Min(rect.Height, rect.Width);
                h = Math.Max(rect.Height, rect.Width);
                // kShape grows with the aspect ratio and is capped at 1.30, which is reached at
                // h/b = 6. For example, 100 x 300 gives 1 + 0.05 * 3 = 1.15, while 100 x 800 gives
                // 1.40, which is capped to 1.30.
                double kShape1 = 1 + 0.05 * h / b;
                double kShape2 = 1.30;//max value
                kShape = Math.Min(kShape1, kShape2);
            }
            else if (TimberSection is Models.TimberSection.CircularTimberSection c)
            {
                // Circular sections use a fixed 1.20, and b and h stay zero.
                kShape = 1.20;
            }
            else
            {
                throw new Exception($"Unknown Timber Section type");
            }
        }
    }
    /// <summary>
    /// Combined torsion and biaxial shear: a linear torsion term plus the squared shear ratios in y
    /// and z, with a separate resistance for each axis.
    /// </summary>
    public class Eq_CombinedTorsionShearUtilization : Models.Eq_UtilizationBase
    {
        public string Equation { get; } = "DIN EN1995-1-1/NA 2013-08 NA.56";
        public override string EquationLatexString { get; private protected set; } =
            @"\frac{\tau_{tor,d}}{k_{shape} \cdot f_{vd}} + \left( \frac{\tau_{y,d}}{f_{vd}} \right)^2 + \left( \frac{\tau_{z,d}}{f_{vd}} \right)^2";
        /// <summary>
        /// Stresses may be negative but not NaN. kShape and both resistances must be positive,
        /// otherwise the constructor throws before Calculate runs.
        /// </summary>
        public Eq_CombinedTorsionShearUtilization(double tau_tor_d, double tau_yd, double tau_zd, double kShape, double fvd, double fvd_z)
        {
            if (double.IsNaN(tau_tor_d)) throw new Exception($"tau_tor_d is out of range - {tau_tor_d}");
            if (double.IsNaN(tau_yd)) throw new Exception($"tau_yd is out of range - {tau_yd}");
            if (double.IsNaN(tau_zd)) throw new Exception($"tau_zd is out of range - {tau_zd}");
            if (kShape <= 0 || double.IsNaN(kShape)) throw new Exception($"kShape is out of range - {kShape}");
            if (fvd <= 0 || double.IsNaN(fvd)) throw new Exception($"fvd is out of range - {fvd}");
            if (fvd_z <= 0 || double.IsNaN(fvd_z)) throw new Exception($"fz_vd is out of range - {fvd_z}");

            this.tau_tor_d = tau_tor_d;
            this.tau_yd = tau_yd;
            this.tau_zd = tau_zd;
            this.kShape = kShape;
            this.fvd = fvd;
            this.fvd_z = fvd_z;

            Calculate();
        }

        /// <summary>
        /// Torsional shear stress
        /// </summary>
        public double tau_tor_d { get; }
        /// <summary>
        /// Shear stress of the Y Direction
        /// </summary>
        public double tau_yd { get; }
        /// <summary>
        /// Shear stress of the Z Direction
        /// </summary>
        public double tau_zd { get; }
        /// <summary>
        /// Factor based on beam section dimensions
        /// </summary>
        public double kShape { get; }
        /// <summary>
        /// Designed resistance
        /// </summary>
        public double fvd { get; }

        /// <summary>
        /// Design shear resistance for the z direction. It equals fvd when the caller has a single
        /// shear strength.
        /// </summary>
        public double fvd_z { get; }

        private void Calculate()
        {
            // All three labels start as plain f_{vd} and are replaced only when the two
            // resistances differ. The printed formula then names the resistance each term actually
            // uses.
            string fvdStr = "f_{vd}";
            string fStr = "f_{vd}";
            string fzStr = "f_{vd}";

            if (!double.IsNaN(fvd) && fvd > 0 && !double.IsNaN(fvd_z) && fvd_z > 0)
            {
                // The torsion term divides by the smaller resistance and each shear term by its
                // own resistance; squaring drops the sign of the shear stresses. Example:
                // tau_tor_d = 1.0, kShape = 1.2, fvd = 2.5, fvd_z = 2.0, tau_yd = 1.0 and tau_zd =
                // 0.5 give 1.0/2.4 + 0.4^2 + 0.25^2, which is about 0.417 + 0.16 + 0.0625 = 0.639.
                Utilization = Math.Abs(tau_tor_d) / (kShape * Math.Min(fvd, fvd_z)) + Math.Pow(tau_yd / fvd, 2) + Math.Pow(tau_zd / fvd_z, 2);

                // fvdStr names whichever resistance is smaller, because that one divides the
                // torsion term.
                if (fvd > fvd_z)
                {
                    fvdStr = "f_{z,vd}";
                    fStr = "f_{y,vd}";
                    fzStr = "f_{z,vd}";
                }
                else if (fvd < fvd_z)
                {
                    fvdStr = "f_{y,vd}";
                    fStr = "f_{y,vd}";
                    fzStr = "f_{z,vd}";
                }
            }
            else
            {
                Utilization = double.NaN;
            }

            // A zero shear stress in one direction drops that term from the printed formula only;
            // Utilization already includes it as zero. When both stresses are zero, or both are
            // nonzero, the full three-term form is shown.
            if (tau_yd == 0 && tau_zd != 0)
            {
                EquationLatexString =
                   @"\frac{\tau_{tor,d}}{k_{shape} \cdot " + fvdStr + @"} + \left( \frac{\tau_{z,d}}{" + fzStr + @"} \right)^2";
            }
            else if (tau_zd == 0 && tau_yd != 0)
            {
                EquationLatexString =
                   @"\frac{\tau_{tor,d}}{k_{shape} \cdot " + fvdStr + @"} + \left( \frac{\tau_{y,d}}{" + fStr + @"} \right)^2";
            }
            else
            {
                EquationLatexString =
                   @"\frac{\tau_{tor,d}}{k_{shape} \cdot " + fvdStr + @"} + \left( \frac{\tau_{y,d}}{" + fStr + @"} \right)^2 + \left( \frac{\tau_{z,d}}{" + fzStr + @"} \right)^2";
            }
        }
    }
}
