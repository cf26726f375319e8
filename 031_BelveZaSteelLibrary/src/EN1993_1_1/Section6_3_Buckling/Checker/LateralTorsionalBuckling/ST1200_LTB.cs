using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_3_ChiLT;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using GarveZa.Library.Units;
using GarveZa.Library;
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling
{
    public class ST1200_LTB : ST_LTBBase, ISteelCalculation
    {
        #region IsCheckRelevant

        /// <summary>
        /// Returns true if the <see cref="BeamSection"/> value passed complies with the limitations set for it(<paramref name="sections"/> must have one section type).
        /// </summary>
        /// <param name="sections">List of <see cref="Section"/> for filtering.</param>
        /// <param name="beamSection"><see cref="BeamSection"/> value to be tested.</param>
        /// <returns>Is the check relevant?</returns>
        internal static bool IsCheckRelevant(List<Section> sections, BeamSection beamSection)
        {
            // The per-section conditions are tested first; the list conditions only apply to a
            // section that already qualifies.
            if (!IsCheckRelevant(beamSection)) return false;
            if (sections == null || sections.Count < 1) return false;
            // A member whose sections have more than one distinct section type is excluded here
            // and left to the general method in ST1202.
            if (sections.DistinctNumberOfSections() != 1) return false;
            return true;
        }

        /// <summary>
        /// Returns true if the <see cref="BeamSection"/> value passed complies with the limitations set for it.
        /// </summary>
        /// <param name="beamSection"><see cref="BeamSection"/> value to be tested.</param>
        /// <returns>Is the check relevant?</returns>
        private static bool IsCheckRelevant(BeamSection beamSection)
        {
            // Zero bending about Y means there is nothing for lateral torsional buckling to act
            // on.
            if (beamSection.SectionalForce.MyEd == 0) return false;
            if (beamSection.Section == null) return false;
            if (!Section6_3_2_3.IsCheckRelevant(beamSection)) return false;
            return true;
        }
        #endregion

        public override int EquationNo { get; } = 1200;
        public override string Description { get; } = $"Lateral Torsional Buckling (EN 1993-1-1 6.3.2.3) - I-Section";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="beamSection"><see cref="BeamSection"/> value.</param>
        /// <param name="gammaM1">Partial factor for ultimate resistance.</param>
        /// <param name="beamParameters"><see cref="BeamParameters"/> value.</param>
        internal ST1200_LTB(BeamSection beamSection, double gammaM1, BeamParameters beamParameters)
            : base(beamSection, gammaM1, beamParameters)
        {
        }

        #region ISteelCalculation
        #region Helper methods
        /// <summary>
        /// Check input values and return true if they are valid.
        /// </summary>
        /// <returns>Is valid?</returns>
        protected override bool CheckInput()
        {
            // Relevance is re-tested here because the constructor is internal and can be reached
            // without going through the static filter.
            if (!IsCheckRelevant(BeamSection)) return false;
            return base.CheckInput();
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Stability check - LTB.
    /// </summary>
    public class ST1201_LTB : ST_LTBBase, ISteelCalculation
    {
        #region IsCheckRelevant

        /// <summary>
        /// Returns true if the <see cref="BeamSection"/> value passed complies with the limitations set for it(<paramref name="sections"/> must have one section type).
        /// </summary>
        /// <param name="sections">List of <see cref="Section"/> for filtering.</param>
        /// <param name="beamSection"><see cref="BeamSection"/> value to be tested.</param>
        /// <returns>Is the check relevant?</returns>
        internal static bool IsCheckRelevant(List<Section> sections, BeamSection beamSection)
        {
            // The per-section conditions are tested first; the list conditions only apply to a
            // section that already qualifies.
            if (!IsCheckRelevant(beamSection)) return false;
            if (sections == null || sections.Count < 1) return false;
            if (sections.DistinctNumberOfSections() != 1) return false;
            return true;
        }

        /// <summary>
        /// Returns true if the <see cref="BeamSection"/> value passed complies with the limitations set for it.
        /// </summary>
        /// <param name="beamSection"><see cref="BeamSection"/> value to be tested.</param>
        /// <returns>Is the check relevant?</returns>
        private static bool IsCheckRelevant(BeamSection beamSection)
        {
            if (beamSection.SectionalForce.MyEd == 0) return false;
            if (beamSection.Section == null) return false;
            // Whether ST1200 and ST1201 can both be relevant for one section rests on the two
            // section classes; nothing here rules out both.
            if (!Section6_3_2_2.IsCheckRelevant(beamSection)) return false;
            return true;
        }
        #endregion

        public override int EquationNo { get; } = 1201;
        public override string Description { get; } = $"Lateral Torsional Buckling (EN 1993-1-1 6.3.2.2)";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="beamSection"><see cref="BeamSection"/> value.</param>
        /// <param name="gammaM1">Partial factor for ultimate resistance.</param>
        /// <param name="beamParameters"><see cref="BeamParameters"/> value.</param>
        internal ST1201_LTB(BeamSection beamSection, double gammaM1, BeamParameters beamParameters)
            : base(beamSection, gammaM1, beamParameters)
        {
        }

        #region ISteelCalculation
        #region Helper methods
        /// <summary>
        /// Check input values and return true if they are valid.
        /// </summary>
        /// <returns>Is valid?</returns>
        protected override bool CheckInput()
        {
            if (!IsCheckRelevant(BeamSection)) return false;
            return base.CheckInput();
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Stability check - LTB.
    /// </summary>
    public class ST1202_LTBGeneral : ISteelCalculation
    {
        #region IsCheckRelevant

        /// <summary>
        /// use1330IfPossible lets ST1330 take priority: if it is relevant, this check steps aside.
        /// </summary>
        internal static bool IsCheckRelevant(List<BeamSection> beamSections, bool use1330IfPossible = false)
        {
            List<Section> sections = beamSections.Select(item => item.Section).ToList();
            // ST1330 relevance is evaluated even when use1330IfPossible is false; only the
            // combined result decides the return.
            if (ST1330_LB_LTBGeneral.IsCheckRelevant(beamSections, false, false) && use1330IfPossible) return false;
            foreach (BeamSection item in beamSections)
            {
                // Any section for which the ST1200 or ST1201 check applies excludes the general
                // method for the whole member.
                if (ST1200_LTB.IsCheckRelevant(sections, item)) return false;
                if (ST1201_LTB.IsCheckRelevant(sections, item)) return false;
                // Any nonzero MzEd along the member excludes this check, since it treats bending
                // about Y only.
                if (item.SectionalForce.MzEd != 0) return false;
            }
            // If every section has zero MyEd there is no bending to check.
            if (beamSections.TrueForAll(item => item.SectionalForce.MyEd == 0)) return false;
            return true;
        }
        #endregion
        public BeamSection BeamSection { get; } = null;
        public int EquationNo { get; } = 1202;
        public string Description { get; } = $"Lateral Torsional Buckling (EN 1993-1-1 6.3.4)";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="beamSections">List of <see cref="BeamSection"/> values, representing the BeamSections to be checked in the LTB buckling ⇒ max, min, and "around" max(!) BendingMoment values.</param>
        /// <param name="beamParameters"><see cref="BeamParameters"/> value.</param>
        /// <param name="gammaM1">Partial factor for ultimate resistance.</param>
        /// <param name="generalMethodCheckType">How to check the buckling factor.</param>
        internal ST1202_LTBGeneral(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaM1, GeneralMethodCheckType generalMethodCheckType)
        {
            BeamSections = beamSections;
            GammaM1 = gammaM1;
            BeamParameters = beamParameters;
            // AlphaCrOp is copied before CheckInput, which validates the copy rather than
            // BeamParameters.
            AlphaCrOp = BeamParameters.AlphaCrOp;
            ValidInput = CheckInput();
            if (ValidInput)
            {
                Section6_3_4 = new Section6_3_4_GeneralMethod.Section6_3_4(BeamSections, BeamParameters, GammaM1, generalMethodCheckType);
                // A χ_LT of at least 1 means no reduction, so utilization is set to 0 and a
                // message is stored instead of a result.
                if (Section6_3_4.ChiLT < 1)
                {
                    Utilization = Section6_3_4.Utilization;
                }
                else if (Section6_3_4.ChiLT >= 1)
                {
                    Utilization = 0;
                    IsProneToLTB = false;
                    Message = $"χ_{{LT}} ≥ 1.0 - The beam is not prone to lateral torsional buckling.";
                }
            } // if ValidInput

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("LTB is not checked");
        }

        public List<BeamSection> BeamSections { get; }
        public double GammaM1 { get; }
        public double AlphaCrOp { get; }
        public BeamParameters BeamParameters { get; }

        #region ISteelCalculation
        public string Message { get; } = "";
        public bool IsProneToLTB { get; } = true;
        public string EquationDescription => $"ST{EquationNo}";
        public EquationType EquationType => EquationType.StabilityCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public Section6_3_4_GeneralMethod.Section6_3_4 Section6_3_4 { get; }
        public bool Calculated { get; } = false;
        public double Utilization { get; }
        #region Helper methods

        /// <summary>
        /// Get the message about the stability.
        /// </summary>
        /// <returns>Message.</returns>
        public string GetMessage()
        {
            // A message is returned only when χ_LT reached 1; otherwise it is empty.
            if (IsProneToLTB == false)
            {
                string message = $"α_{{cr,op}} = {BeamParameters.AlphaCrOp:N3}" + $" → " + Message;
                return message;
            }
            else return "";
        }

        /// <summary>
        /// Get the utilization as a substituted latex string.
        /// </summary>
        /// <param name="unitConverter">IUnitConverter to which the conversion will need to be done in order to evaluate the result.</param>
        /// <returns>Result string eg. «u = 0.9 ≤ 1.0».</returns>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        private bool CheckInput()
        {
            // All sections must pass each test, so one null section, null material or bad Fy
            // invalidates the whole general check.
            if (!BeamSections.TrueForAll(item => item.Section != null)) return false;
            if (!BeamSections.TrueForAll(item => item.Material != null)) return false;
            if (!BeamSections.TrueForAll(item => item.Fy > 0)) return false;
            if (!BeamSections.TrueForAll(item => !double.IsNaN(item.Fy))) return false;
            if (GammaM1 <= 0) return false;
            if (double.IsNaN(GammaM1)) return false;
            if (AlphaCrOp <= 0) return false;
            if (double.IsNaN(AlphaCrOp)) return false;
            return true;
        }
        #endregion

        #endregion

    }
}
