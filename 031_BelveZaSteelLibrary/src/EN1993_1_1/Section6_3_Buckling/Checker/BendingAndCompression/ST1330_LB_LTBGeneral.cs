/*
 * Performs a lateral and lateral-torsional buckling check for a beam by the general method,
 * treating the beam as bent about one axis only. The static IsCheckRelevant decides from the
 * section types and sectional forces whether the check applies. When input is valid, the
 * constructor runs Section6_3_4 with Equation6_66. If both reduction factors reach 1, it records a
 * zero utilization and an explanatory message instead. The final Calculated, Utilization and
 * ErrorMessage come from GetCalculationParameters, and GetMessage reports α_cr,op only in the
 * not-prone case.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression
{
    public class ST1330_LB_LTBGeneral : ISteelCalculation
    {
        public BeamSection BeamSection { get; } = null;
        /// <summary>
        /// Also forms EquationDescription, which renders as "ST1330".
        /// </summary>
        public int EquationNo { get; } = 1330;
        public string Description { get; } = "Lateral Buckling and Lateral Torsional Buckling (EN 1993-1-1 6.3.4)";
        public string Message { get; } = "";
        public bool IsProneToLTB { get; } = true;
        public bool Calculated { get; } = false;

        internal ST1330_LB_LTBGeneral(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaM1)
        {
            BeamSections = beamSections;
            GammaM1 = gammaM1;
            BeamParameters = beamParameters;
            // AlphaCrOp must be copied before CheckInput runs, because CheckInput rejects a zero,
            // negative or NaN value.
            AlphaCrOp = BeamParameters.AlphaCrOp;
            ValidInput = CheckInput();

            if (ValidInput)
            {

                Section6_3_4 = new Section6_3_4(BeamSections, BeamParameters, GammaM1, GeneralMethodCheckType.Equation6_66);

                // A reduction factor below 1 in either direction means the general-method
                // utilization is taken. If one factor is NaN and the other is not below 1, neither
                // branch runs, and Utilization keeps its default of 0 until the tuple assignment
                // below.
                if (Section6_3_4.ChiLT < 1.0 ||
                    Section6_3_4.Chi < 1.0)
                {
                    Utilization = Section6_3_4.Utilization;
                }
                else if (Section6_3_4.ChiLT >= 1.0 &&
                         Section6_3_4.Chi >= 1.0)
                {
                    Utilization = 0.0;
                    IsProneToLTB = false;
                    Message = $"χ_{{LT}} and χ ≥ 1.0 - The beam is not prone to lateral buckling and lateral torsional buckling.";
                }
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("LB and LTB is not checked");
        }

        /// <summary>
        /// Returns false as soon as any section has a moment about the ignored axis: MzEd for an
        /// unrotated section or MyEd for a rotated one. With isAllSectionTypesRelevant set, the
        /// check applies only if some section has a negative axial force or a moment about the
        /// bending axis. Otherwise any double-symmetric section excludes it, and so does MyEd being
        /// zero in every section, which is tested even when the section is rotated.
        /// </summary>
        internal static bool IsCheckRelevant(List<BeamSection> beamSections, bool isAllSectionTypesRelevant = false, bool sectionIsRotated = false)
        {
            List<Section> sections = beamSections.Select(item => item.Section).ToList();

            if (beamSections.Any(item => item.SectionalForce.MzEd != 0) && !sectionIsRotated)
            {
                return false;
            }

            if (beamSections.Any(item => item.SectionalForce.MyEd != 0) && sectionIsRotated)
            {
                return false;
            }

            if (isAllSectionTypesRelevant)
            {
                bool hasNegativeAxisForce = beamSections.Where(item => item.SectionalForce.NEd < 0).Any();
                bool hasCriticalMomentsBetInRotatedState = beamSections.Where(item => 
                                                                             (item.SectionalForce.MyEd != 0 && !sectionIsRotated) || 
                                                                             (item.SectionalForce.MzEd != 0 && sectionIsRotated)).Any();

                if (!hasNegativeAxisForce && 
                    !hasCriticalMomentsBetInRotatedState)
                {
                    return false;
                }
            }
            else
            {
                // One double-symmetric section in the list is enough to return false; this loop
                // also throws for section classes that IsDoubleSymmetricSection does not
                // recognise.
                foreach (BeamSection beamSection in beamSections)
                {
                    bool isDoubleSymmetric = IsDoubleSymmetricSection(beamSection);

                    if (isDoubleSymmetric)
                    {
                        return false;
                    }
                }

                if (beamSections.TrueForAll(item => item.SectionalForce.MyEd == 0))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The SectionType enum is tried first, and for other enum values the concrete steel
        /// section class decides. H-sections, RHS, bars, circular hollow sections and double
        /// channels count as double-symmetric; channels, angles and T-sections do not.
        /// </summary>
        private static bool IsDoubleSymmetricSection(BeamSection beamSection)
        {
            switch (beamSection.Section.SectionType)
            {
                case SectionType.HSection:
                case SectionType.RHS:
                    return true;
                case SectionType.USection:
                case SectionType.HSQSection:
                case SectionType.MonoSymmetricHSection:
                    return false;
                default:
                    if (beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.RoundBar ||
                        beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection ||
                        beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.FlatBar ||
                        beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.DoubleWeldedChannel ||
                        beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.DoubleHotRolledParallelFlangeChannel ||
                        beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.DoubleTaperedFlangeChannel)
                    {
                        return true;
                    }
                    else if (beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.WeldedAngle ||
                             beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.HotRolledAngle ||
                             beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.HotRolledEqualLegAngle ||
                             beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.ColdFormedAngle ||
                             beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.TaperedTSection ||
                             beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.WeldedTSection ||
                             beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.DoubleWeldedAngle ||
                             beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.DoubleHotRolledAngle)
                    {
                        return false;
                    }
                    else
                    {
                        // Any unlisted section class throws instead of being assumed symmetric or
                        // not, so a new section class makes IsCheckRelevant throw until it is
                        // listed above.
                        throw new Exception($"unknown if section type is double symmetric - {beamSection.Section.SteelSection.GetType()}");
                    }
            }
        }

        public List<BeamSection> BeamSections { get; }
        public double GammaM1 { get; }
        public double AlphaCrOp { get; }
        public BeamParameters BeamParameters { get; }
        public string EquationDescription { get => $"ST{EquationNo}"; }
        public EquationType EquationType { get => EquationType.StabilityCheck; }
        public string ErrorMessage { get; }
        public bool ValidInput { get; }

        public Section6_3_4 Section6_3_4 { get; }
        public double Utilization { get; }

        public string GetMessage()
        {
            if (!IsProneToLTB)
            {
                // Example: α_cr,op = 2.5 formatted with "N3" shows three decimals, "2.500",
                // followed by the not-prone message.
                string message = $"α_{{cr,op}} = " + BeamParameters.AlphaCrOp.ToString("N3") + $" → " + Message;
                return message;
            }

            return "";
        }
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            return "u = " + Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// Returning false skips the general method entirely, and the outcome is then left to
        /// GetCalculationParameters.
        /// </summary>
        private bool CheckInput()
        {
            if (!BeamSections.TrueForAll(item => item.Section != null)) return false;
            if (!BeamSections.TrueForAll(item => item.Material != null)) return false;
            if (!BeamSections.TrueForAll(item => item.Fy > 0 && !double.IsNaN(item.Fy))) return false;

            // Each section needs MzEd = 0 when unrotated or MyEd = 0 when rotated, matching the
            // single-axis rule in IsCheckRelevant.
            if (!BeamSections.TrueForAll(item => (item.SectionalForce.MzEd == 0 && !BeamParameters.IsCrossSectionRotated) ||
                                                 (item.SectionalForce.MyEd  == 0 && BeamParameters.IsCrossSectionRotated))) return false;

            // Non-positive and NaN values are tested separately because NaN fails every
            // comparison, so NaN would pass a lone "<= 0" test.
            if (GammaM1 <= 0) return false;
            if (double.IsNaN(GammaM1)) return false;

            if (AlphaCrOp <= 0) return false;
            if (double.IsNaN(AlphaCrOp)) return false;

            return true;
        }

    }
}
