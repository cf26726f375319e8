/*
 * Checks a timber member for axial compression in fire using the reduced cross-section. The
 * constructor first builds the fire section from the supplied Section4_2_2Base, then validates the
 * inputs, then computes. The design compressive stress on the reduced section feeds
 * Eq6_2_CompressionUtilization, together with the fire design strength built from fc0k20, kModfi
 * 1.0 and the given partial factor. That equation's utilization becomes the result, and
 * GetCalculationParameters sets Calculated, Utilization and ErrorMessage at the end.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;


namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression
{
    public class Section6_1_4_Compression_Fire : ITimberCalculationFire
    {

        

        public double kModfi { get; } = 1.0;

        public string Description { get; } = "Compression (EN1995-1-2 4.2.2)";

        public bool ValidInput { get; } = false;

        public int EquationNo { get; } = 3010;

        //-----------------------------------------

        public Section6_1_4_Compression_Fire(BeamSection beamSection, double gammaM, Section4_2_2Base reducedTimberSectionCalculator)
        {
            BeamSection     = beamSection;
            // The reduced section must exist before CheckInput runs, because the check reads
            // BeamSectionFire; the original section is kept for its sectional forces.
            BeamSectionFire = reducedTimberSectionCalculator.GetBeamSectionFire( beamSection);

            GammaMfi = gammaM;

            // ValidInput must be set before Calculate. When the check fails, Calculate skips every
            // equation and only does the final status assignment.
            ValidInput = CheckInput();
            Calculate();
        }

        public BeamSection BeamSection { get; }
        public BeamSection BeamSectionFire { get; }

        public double GammaMfi { get; }

        //====================
        public double Utilization { get; private set; }

        public bool Calculated { get; private set; }
        public string? ErrorMessage { get; private set; }


        //====================
        public Eq2_1_DesignStrength   Eq2_1_DesignStrength     { get; private set; }

        public StressCalculators.Eq_SigmaC0d Eq_SigmaC0d { get; private set; }

        public Eq6_2_CompressionUtilization Eq6_2_CompressionUtilization { get; private set; }
        //====================

        public EquationType EquationType => EquationType.FireCrossSectionCheck;

        public List<Eq2_1_DesignStrength> GetRelevantStrengthCalculations()
        {
            var eqs = new List<Eq2_1_DesignStrength>();

            // The list stays empty when the input check failed, because the strength calculation
            // is only created inside Calculate's valid branch.
            if (Eq2_1_DesignStrength != null)
                eqs.Add(Eq2_1_DesignStrength);

            return eqs;
        }
        //====================

        private void Calculate()
        {
            if (ValidInput)
            {
                // Stresses
                Eq_SigmaC0d = BeamSectionFire.TimberSection.GetCompressionStressCalculator( BeamSection.SectionalForce.NEd);

                //=========================

                Eq2_1_DesignStrength = Eq2_1_DesignStrength.GetDesignResistanceCalulator(GammaMfi, kModfi, BeamSectionFire.TimberMaterial.fc0k20, "f_{c,0,d,20,fi}", "f_{c,0,k,20}");

                var f_c_d_20_fi = Eq2_1_DesignStrength.fdfi;

                //=========================
                Eq6_2_CompressionUtilization = new Eq6_2_CompressionUtilization(
                    Eq_SigmaC0d.Sigma, f_c_d_20_fi);

                Utilization = Eq6_2_CompressionUtilization.Utilization;

                Eq6_2_CompressionUtilization.SetEquationLatexStringForFire();
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Compression is not checked");
        }

        private bool CheckInput()
        {
            if (GammaMfi <= 0) return false;

            // Compression is negative here: a positive NEd (tension) fails the check, while zero
            // passes.
            if (BeamSection.SectionalForce.NEd > 0) return false;

            if (BeamSection              == null) return false;
            if (BeamSection.TimberSection == null) return false;

            if (BeamSection.TimberMaterial.fc0k20 <= 0) return false;

            if (BeamSectionFire              == null) return false;
            if (BeamSectionFire.TimberSection == null) return false;

            if (BeamSectionFire.TimberMaterial.fc0k20 <= 0) return false;

            return true;
        }
    }
}
