/*
 * Runs the general-method lateral torsional buckling check in fire for a whole member, taking the
 * list of all its beam sections. The constructor copies the inputs and validates them. Only when
 * they are valid does it hand the sections, beam parameters, fire properties and gammaMfi to
 * Section6_3_4FI. Its ChiOp decides the outcome: below 1 its utilization is used; otherwise
 * utilization is 0 and the member is flagged as not prone to buckling. Bending is allowed about
 * one axis only, chosen by the rotation flag.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling
{
    public class FR3203_LTBGeneral : ISteelCalculation
    {
        /// <summary>
        /// A moment about the inactive axis on any section rules the check out; otherwise at least
        /// one section must carry negative NEd or a moment about the active axis. Example:
        /// unrotated, every MyEd and MzEd 0, one NEd = -10 gives axial compression, so the result
        /// is true.
        /// </summary>
        internal static bool IsCheckRelevant(List<BeamSection> beamSections, bool sectionIsRotated = false)
        {
            if (beamSections.Any(item => item.SectionalForce.MzEd != 0) && !sectionIsRotated) return false;
            if (beamSections.Any(item => item.SectionalForce.MyEd != 0) && sectionIsRotated != false) return false;
            bool hasMemberAxialCompression = beamSections.Where(item => item.SectionalForce.NEd < 0).Any();
            bool hasMemberCompression = beamSections.Where(item => (item.SectionalForce.MyEd != 0 && !sectionIsRotated) || (item.SectionalForce.MzEd != 0 && sectionIsRotated)).Any();

            if (!hasMemberAxialCompression && !hasMemberCompression) return false;
            // A member with no moment about the active axis and no compression anywhere is excluded. For
            // example, a rotated member with no MzEd and NEd >= 0 returns false here.
            if (beamSections.TrueForAll(item => (sectionIsRotated ? item.SectionalForce.MzEd == 0 : item.SectionalForce.MyEd == 0) && item.SectionalForce.NEd >= 0)) return false;
            return true;
        }
        public BeamSection BeamSection { get; } = null!;
        public int EquationNo { get; } = 3203;
        public string Description { get; } = "Lateral Torsional Buckling (EN 1993-1-1 6.3.4)";
        public string Message { get; } = "";
        public bool IsProneToLTB { get; } = true;
        public bool Calculated { get; } = false;
        internal FR3203_LTBGeneral(List<BeamSection> beamSections, BeamParameters beamParameters, IEnumerable<SectionFireProperties> sectionFireProperties, double gammaMfi, GeneralMethodCheckType generalMethodCheckType)
        {
            BeamSections = beamSections;
            GammaMFi = gammaMfi;
            BeamParameters = beamParameters;
            // All inputs read by CheckInput must be assigned before it runs.
            AlphaCrOp = BeamParameters.AlphaCrOp;
            ValidInput = CheckInput();

            if (ValidInput)
            {
                Section6_3_4 = new Section6_3_4FI(BeamSections, BeamParameters, GammaMFi, sectionFireProperties, generalMethodCheckType);

                // If ChiOp is NaN, neither branch runs, so IsProneToLTB stays true and Message
                // stays empty.
                if (Section6_3_4.ChiOp < 1)
                {
                    Utilization = Section6_3_4.Utilization;
                }
                else if (Section6_3_4.ChiOp >= 1)
                {
                    Utilization = 0;
                    IsProneToLTB = false;
                    Message = $"χ_{{LT}} ≥ 1.0" + @" - The beam is not prone to lateral torsional buckling.";
                }
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("LTB is not checked");
        }

        public List<BeamSection> BeamSections { get; }
        public List<SectionFireProperties> SectionFireProperties { get; }
        public double GammaMFi { get; }
        public double AlphaCrOp { get; }
        public BeamParameters BeamParameters { get; }
        public bool IsSectionRotated { get; }
        public string EquationDescription => $"FR{EquationNo}";
        public EquationType EquationType => EquationType.StabilityCheck;
        public string? ErrorMessage { get; }
        public bool ValidInput { get; }
        public Section6_3_4FI Section6_3_4 { get; }
        public double Utilization { get; }

        public string GetMessage()
        {
            // Text is produced only for members found not prone. N3 formats alpha with three
            // decimals and the current culture's separators, so 2.5 becomes 2.500.
            if (!IsProneToLTB)
            {
                string message = "α_{cr,op} = " + BeamParameters.AlphaCrOp.ToString("N3") + " → " + Message;
                return message;
            }

            return "";
        }

        public string GetUtilizationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number>? unitConverter = null)
        {
            return @"u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        private bool CheckInput()
        {
            if (!BeamSections.TrueForAll(item => item.Section != null)) return false;
            if (!BeamSections.TrueForAll(item => item.Material != null)) return false;
            if (!BeamSections.TrueForAll(item => item.Fy > 0 && !double.IsNaN(item.Fy))) return false;
            // && binds tighter than ||. Each section must therefore have MzEd == 0 when
            // BeamParameters says unrotated, or MyEd == 0 when rotated. For example, an unrotated
            // member with MzEd = 5 on any section is invalid.
            if (!BeamSections.TrueForAll(item => item.SectionalForce.MzEd == 0 && !BeamParameters.IsCrossSectionRotated || item.SectionalForce.MyEd == 0 && BeamParameters.IsCrossSectionRotated)) return false;
            if (GammaMFi <= 0) return false;
            if (double.IsNaN(GammaMFi)) return false;
            // NaN is tested on its own because NaN <= 0 is false.
            if (AlphaCrOp <= 0) return false;
            if (double.IsNaN(AlphaCrOp)) return false;
            return true;
        }
    }
}
