/*
 * Runs the Z-axis check for combined bending and axial compression on one beam section. It mirrors
 * the Y-axis check, but uses ChiZ and Ncr_z. The constructor validates its inputs. Only then does
 * it create Section6_3_3ZAxis and read its utilization, or it records zero utilization when both
 * reduction factors are at least 1. The closing assignment from GetCalculationParameters fixes
 * Calculated, Utilization and ErrorMessage, with "Bending and Compression is not checked" as the
 * fallback text.
 */
using BelveZa.Library.Models;
using SectionalForce = BelveZa.Steel.Library.Models.SectionalForce;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Steel.Library.Helpers;
using Number = GarveZa.Library.Units.Number;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression
{
    public class ST1321_BendingAndCompressionZAxis : ISteelCalculation
    {
        public int EquationNo { get; } = 1321;
        public string Description { get; } = "Bending and Compression Resistance Z-Axis (EN 1993-1-1 6.3.3)";
        public string Message { get; } = "";
        public bool IsProneToBuckling { get; } = true;
        /// <summary>
        /// Assigned only at the end of the constructor, by the tuple from GetCalculationParameters.
        /// </summary>
        public bool Calculated { get; } = false;

        internal ST1321_BendingAndCompressionZAxis(
            BeamSection beamSection, List<SectionalForce> sectionalForces, BeamParameters beamParameters, double gammaM0, double gammaM1)
        {
            BeamSection = beamSection;
            SectionalForces = sectionalForces;
            BeamParameters = beamParameters;
            GammaM0 = gammaM0;
            GammaM1 = gammaM1;

            // Invalid input leaves Section6_3_3 null and skips the reduction-factor branching.
            ValidInput = CheckInput();

            if (ValidInput)
            {
                Section6_3_3 = new Section6_3_3ZAxis(BeamSection, BeamParameters, SectionalForces, GammaM0, GammaM1);

                // Either factor below 1 means the computed utilization is used. Example: ChiZ =
                // 0.6 with ChiLT = 1.2 uses it, while ChiZ = 1.0 with ChiLT = 1.0 gives zero with
                // the not-prone message. The else branch is reached only with both factors at
                // least 1, and NaN factors can skip both branches.
                if (Section6_3_3.ChiZ < 1.0 || Section6_3_3.ChiLT < 1)
                {
                    Utilization = Section6_3_3.Utilization;
                }
                else if (Section6_3_3.ChiZ >= 1.0 && Section6_3_3.ChiLT >= 0.0)
                {
                    Utilization = 0;
                    IsProneToBuckling = false;
                    Message = "χ-values ≥ 1.0 - The beam is not prone to buckling from combined bending and compression.";
                }
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters( "Bending and Compression is not checked");
        }
        public BeamSection BeamSection { get; }
        /// <summary>
        /// Holds the sectional forces of every section on the beam, not only this one's force.
        /// </summary>
        public List<SectionalForce> SectionalForces { get; }
        public BeamParameters BeamParameters { get; }
        public double GammaM0 { get; }
        public double GammaM1 { get; }
        public string EquationDescription => $"ST{EquationNo}";
        public EquationType EquationType => EquationType.StabilityCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public Section6_3_3ZAxis Section6_3_3 { get; }
        public double Utilization { get; }

        /// <summary>
        /// Adds "u = " in front of the utilization formatted by the helper.
        /// </summary>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {            
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// Fails on a null section, material or parameter set, and on a zero, negative or NaN Fy,
        /// Mcr, Ncr_z or GammaM1. The parameter null check comes before Mcr and Ncr_z are read, and
        /// GammaM0 is not validated.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null)
                return false;
            if (BeamSection.Material == null)
                return false;
            if (BeamParameters == null)
                return false;
            if (BeamSection.Fy <= 0)
                return false;
            if (double.IsNaN(BeamSection.Fy))
                return false;
            if (BeamParameters.Mcr <= 0)
                return false;
            if (double.IsNaN(BeamParameters.Mcr))
                return false;
            if (BeamParameters.Ncr_z <= 0)
                return false;
            if (double.IsNaN(BeamParameters.Ncr_z))
                return false;
            if (GammaM1 <= 0)
                return false;
            if (double.IsNaN(GammaM1))
                return false;

            return true;
        }
    }
}
