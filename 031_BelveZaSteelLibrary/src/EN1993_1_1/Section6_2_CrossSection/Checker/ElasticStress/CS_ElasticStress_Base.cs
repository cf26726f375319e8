using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Library.Models;
using SectionalForce = BelveZa.Steel.Library.Models.SectionalForce;
using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress
{
    /// <summary>
    /// Checks DESIGN ULTIMATE LIMIT STATES according to Eurocode EN 1993-1-1 - Section: 6.2 - Cross-section checks - 6.2.1 General
    /// </summary>
    public abstract class CS_ElasticStress_Base : ISteelCalculation
    {
        /// <summary>
        /// Gets or sets the equation number.
        /// </summary>
        public abstract int EquationNo { get; protected set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public abstract string Description { get; protected set; }

        /// <summary>
        /// Gets the elastic stress calculations.
        /// </summary>
        /// <returns>List of Clause 6.2.1 results.</returns>
        protected abstract List<Section6_2_1> GetElasticStressCalculations();

        /// <summary>
        /// Determines whether the check is relevant.
        /// </summary>
        /// <param name="beamSection">The beam section.</param>
        /// <param name="gammaM0">The partial safety factor for the resistance of cross sections calculation.</param>
        /// <returns><c>true</c> if the check is relevant; otherwise, <c>false</c>.</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0)
        {
            // A flat bar only takes shear along its longer dimension: if b exceeds t, any VzEd
            // makes the check irrelevant, and if t exceeds b, any VyEd does. When b equals t,
            // neither branch applies.
            if (beamSection.Section.SteelSection is FlatBar flatBar)
                if (flatBar.b > flatBar.t && beamSection.SectionalForce.VzEd != 0) return false; 
                else if (flatBar.t > flatBar.b && beamSection.SectionalForce.VyEd != 0) return false;

            // Each helper below returns true only when no more specific check claims the
            // combination, so the elastic stress check acts as a fallback. The first helper that
            // matches decides the result.
            if (IsCheckRelevant_BendingShear(beamSection, gammaM0)) return true;

            if (IsCheckRelevant_BendingShearAndTorsion(beamSection, gammaM0)) return true;

            if (IsCheckRelevant_TorsionAndShear(beamSection)) return true;

            if (IsCheckRelevant_BendingShearAndAxialForce(beamSection, gammaM0)) return true;

            return false;
        }

        private static bool IsCheckRelevant_BendingShear(BeamSection beamSection, double gammaM0)
        {
            // Shear with no bending, or bending with no shear, gives nothing to combine here.
            if (beamSection.SectionalForce.MyEd == 0) return false;
            if (beamSection.SectionalForce.VzEd == 0) return false;
            if (beamSection.Section == null) return false;
            // If a dedicated bending-and-shear check already applies, that check covers the
            // section and the elastic check would duplicate it.
            if (CS1050_BendingAndShear.IsCheckRelevant(beamSection, gammaM0)
                || CS1051_BendingAndShear.IsCheckRelevant(beamSection, gammaM0)
                || CS1052_BendingShearAndTorsion.IsCheckRelevant(beamSection, gammaM0)
                || CS1053_BendingAndShear.IsCheckRelevant(beamSection, gammaM0)) return false;

            Section6_2_6_ForCombined section6_2_6_ForCombined =
                Section6_2_6_ForCombined.Create(beamSection, gammaM0, true);
            // Below 50 % shear utilisation the interaction is not considered, so the check is left
            // out. A NaN utilisation also returns false, because every comparison with NaN is
            // false and NaN would otherwise slip past the test.
            if (section6_2_6_ForCombined.Utilization < 0.5 || double.IsNaN(section6_2_6_ForCombined.Utilization)) return false;
            return true;
        }

        private static bool IsCheckRelevant_BendingShearAndTorsion(BeamSection beamSection, double gammaM0)
        {
            if (beamSection.SectionalForce.MyEd == 0) return false;
            if (beamSection.SectionalForce.VzEd == 0) return false;
            if (beamSection.SectionalForce.MxEd == 0) return false;
            if (beamSection.Section == null) return false;
            // Torsion together with bending and shear is handled by CS1052 whenever it applies.
            if (CS1052_BendingShearAndTorsion.IsCheckRelevant(beamSection, gammaM0)) return false;

            Section6_2_7_5 section6_2_7_5 = new(beamSection, gammaM0);
            // The same 0.5 threshold as the bending-and-shear case. A NaN utilisation passes this
            // test and the method returns true.
            if (section6_2_7_5.Utilization < 0.5) return false;

            return true;
        }

        private static bool IsCheckRelevant_TorsionAndShear(BeamSection beamSection)
        {
            if (beamSection.SectionalForce.MxEd == 0) return false;
            if (beamSection.SectionalForce.VzEd == 0) return false;
            // At least one torsional component, either TtEd or TwEd, must be non-zero.
            if (beamSection.SectionalForce.TtEd == 0 && beamSection.SectionalForce.TwEd == 0) return false;
            if (CS1041_TorsionAndShear.IsCheckRelevant(beamSection)) return false;

            return true;
        }

        private static bool IsCheckRelevant_BendingShearAndAxialForce(BeamSection beamSection, double gammaM0)
        {
            // The check applies only when at least two of MyEd, MzEd and NEd are non-zero. A
            // single action on its own goes to other checks.
            if ((beamSection.SectionalForce.MyEd != 0 && beamSection.SectionalForce.MzEd != 0)
                || (beamSection.SectionalForce.MyEd != 0 && beamSection.SectionalForce.NEd != 0)
                || (beamSection.SectionalForce.MzEd != 0 && beamSection.SectionalForce.NEd != 0))
            { }
            else
            {
                return false;
            }

            bool checkCS1060 = true;

            if (beamSection.Classification == CrossSectionClassification.Class1
                || beamSection.Classification == CrossSectionClassification.Class2)
            {
                if (!CS1060_BendingAndAxialForce.IsCheckRelevantAcc6_2_9_1_4(beamSection, gammaM0))
                {
                    checkCS1060 = false;
                }
                else
                {
                    // Example: if VcRd_z is 400, then a VzEd of 200 still counts as low shear,
                    // because the test is at or below 0.5 × VcRd.
                    double vcRd_z = new Eq6_18_VcRd(beamSection.Fy, gammaM0, beamSection.Section.Av_Z).VcRd;
                    double vcRd_y = new Eq6_18_VcRd(beamSection.Fy, gammaM0, beamSection.Section.Av_Y).VcRd;

                    if (Math.Abs(beamSection.SectionalForce.VzEd) <= 0.5 * vcRd_z
                        && Math.Abs(beamSection.SectionalForce.VyEd) <= 0.5 * vcRd_y)
                    {
                        checkCS1060 = false;
                    }
                }
            }

            if (!checkCS1060) return false;

            // CS1070 takes precedence whenever it applies.
            if (CS1070_BendingShearAndAxialForce.IsCheckRelevant(beamSection, gammaM0)) return false;

            return true;
        }

        /// <summary>
        /// Gets the list of Clause 6.2.1 results.
        /// </summary>
        public List<Section6_2_1> Section6_2_1s { get; } = [];

        /// <summary>
        /// Gets a value indicating whether the check has been calculated.
        /// </summary>
        public bool Calculated { get; } = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="CS_ElasticStress_Base"/> class.
        /// </summary>
        /// <param name="beamSection">The beam section.</param>
        /// <param name="gammaM0">The partial safety factor for the resistance of cross sections calculation.</param>
        internal CS_ElasticStress_Base(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            GammaM0 = gammaM0;
            Fy = BeamSection.Fy;
            SectionalForce = BeamSection.SectionalForce;

            // Check validity of input
            ValidInput = CheckInput();

            // When the input is invalid, Section6_2_1 stays null and Utilization is not set. Both
            // are resolved by GetCalculationParameters below.
            if (ValidInput)
            {
                Section6_2_1s = GetElasticStressCalculations();

                // The limit state is exceeded if the characteristic combination of the normal stress σx,Ed, the shear stress τEd
                // and where relevant the design value fyd exceeds 1,0.
                if (Section6_2_1s.TrueForAll(item => !double.IsNaN(item.Utilization)))
                {
                    double maxUtilization = Section6_2_1s.Max(item => item.Utilization);
                    // The exact equality is safe because maxUtilization comes from the same list.
                    // If several points tie, the first one is chosen.
                    Section6_2_1 = Section6_2_1s.Find(item => item.Utilization == maxUtilization);
                }
                else
                    Section6_2_1 = Section6_2_1s.Find(item => double.IsNaN(item.Utilization));

                Utilization = Section6_2_1.Utilization;
            }

            (bool calculated, double utilization, string errorMessage) =
                this.GetCalculationParameters("Combined elastic stresses is not checked");

            // These assignments overwrite the Utilization set above with the value returned by
            // GetCalculationParameters.
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets the sectional force.
        /// </summary>
        public SectionalForce SectionalForce { get; }

        /// <summary>
        /// Gets the yield strength.
        /// </summary>
        public double Fy { get; }

        /// <summary>
        /// Gets the partial safety factor for the resistance of cross sections calculation.
        /// </summary>
        public double GammaM0 { get; }

        /// <summary>
        /// Gets the equation description.
        /// </summary>
        public string EquationDescription
        { get => $"CS{EquationNo}"; }

        /// <summary>
        /// Gets the equation type.
        /// </summary>
        public EquationType EquationType
        { get => EquationType.CrossSectionCheck; }

        /// <summary>
        /// Gets the beam section.
        /// </summary>
        public BeamSection BeamSection { get; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// Gets a value indicating whether the input is valid.
        /// </summary>
        public bool ValidInput { get; }

        /// <summary>
        /// Gets the governing Clause 6.2.1 result.
        /// </summary>
        public Section6_2_1 Section6_2_1 { get; }

        /// <summary>
        /// Gets the utilization value.
        /// </summary>
        public double Utilization { get; }

        /// <summary>
        /// Gets the utilization LaTeX string with results.
        /// </summary>
        /// <param name="unitConverter">The unit converter (optional).</param>
        /// <returns>The LaTeX string.</returns>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            string str;

            str = "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
            return str;
        }

        /// <summary>
        /// Gets the stresses at the calculation point.
        /// </summary>
        /// <param name="stressPoint">The stress point.</param>
        /// <returns>Tuple of normal, shear, and torsional stresses.</returns>
        protected (double, double, double) GetStresses(StressPoint stressPoint)
        {
            double sigmaX = stressPoint.SigmaX(SectionalForce.NEd, SectionalForce.MyEd, SectionalForce.MzEd, SectionalForce.BEd);
            double sigmaW = 0;
            double tauxy = 0;

            // A NaN SOmega means the point has no sectorial coordinate. In that case warping
            // torsion TwEd is added to TtEd and treated as St Venant shear.
            if (double.IsNaN(stressPoint.SOmega))
            {
                tauxy = stressPoint.TauXY(SectionalForce.VyEd, SectionalForce.VzEd, SectionalForce.TtEd + SectionalForce.TwEd, 0);
            }
            else
            {
                tauxy = stressPoint.TauXY(SectionalForce.VyEd, SectionalForce.VzEd, SectionalForce.TtEd, SectionalForce.TwEd);
            }

            return (sigmaX, sigmaW, tauxy);
        }

        /// <summary>
        /// Checks the input parameters.
        /// </summary>
        /// <returns><c>true</c> if the input is valid; otherwise, <c>false</c>.</returns>
        protected virtual bool CheckInput()
        {
            // Relevance is checked right after the section null check, so an irrelevant section is
            // marked invalid and no calculation is run.
            if (BeamSection.Section == null) return false;
            if (!IsCheckRelevant(BeamSection, GammaM0)) return false;
            if (BeamSection.Material == null) return false;
            if (BeamSection.Fy <= 0) return false;
            if (double.IsNaN(BeamSection.Fy)) return false;
            if (GammaM0 <= 0) return false;
            if (double.IsNaN(GammaM0)) return false;
            return true;
        }
    }
}
