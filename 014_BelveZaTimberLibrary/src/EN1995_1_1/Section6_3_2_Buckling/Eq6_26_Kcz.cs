/*
 * Computes the buckling reduction factor kcz about the z axis from Lef_z, the radius of gyration
 * iz, and the material's fc0k and E0k, with betaC chosen by material type. Calculate runs once
 * from the constructor and publishes betaC, the relative slenderness, kz and kcz.
 */
using BelveZa.Timber.Library.Models;
using System;
using System.Linq;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public class Eq6_26_Kcz
    {
        public string Equation { get; } = "Eq. 6.26";
        public Eq6_26_Kcz(BeamSection beamSection, BeamParameters beamParameters, double fc0k)
        {
            this.BeamSection = beamSection ?? throw new ArgumentNullException(nameof(beamSection));
            this.BeamParameters = beamParameters ?? throw new ArgumentNullException(nameof(beamParameters));
            this.fc0k = fc0k;
            Calculate();
        }
        public BeamSection BeamSection { get; }
        public BeamParameters BeamParameters { get; }
        public double fc0k { get; }
        public double betaC { get; private set; }
        public double Lambda_Relz { get; private set; }
        public double kz { get; private set; }
        public double kcz { get; private set; }
        private void Calculate()
        {
            this.betaC = Section6_3_2_BetaCFactor.GetBetaCFactor(this.BeamSection.TimberMaterial.Type);
            double soR = BeamParameters.Lef_z / BeamSection.TimberSection.iz;
            // Example: Lef_z 2000 over iz 23.1 gives 86.6. With sqrt(fc0k/E0k) of 0.0533 and betaC
            // 0.1, the relative slenderness is 1.468, kz is 1.636 and kcz is 0.424.
            this.Lambda_Relz = soR / Math.PI * Math.Sqrt(this.BeamSection.TimberMaterial.fc0k / this.BeamSection.TimberMaterial.E0k);
            this.kz = 0.5 * (1 + betaC * (Lambda_Relz - 0.3) + Math.Pow(Lambda_Relz, 2));
            this.kcz = 1 / (this.kz + Math.Sqrt(Math.Pow(kz, 2) - Math.Pow(Lambda_Relz, 2)));
            // At small slenderness the formula exceeds 1. For example, Lef_z 0 gives a slenderness
            // of 0, and betaC 0.1 gives 1 / 0.97 = 1.03, so the result is limited to 1.
            this.kcz = Math.Min(this.kcz, 1.0);
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
