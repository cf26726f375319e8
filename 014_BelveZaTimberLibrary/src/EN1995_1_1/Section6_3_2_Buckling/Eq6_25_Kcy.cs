/*
 * Computes the buckling reduction factor kcy about the y axis from Lef_y, the radius of gyration
 * iy, and the material's fc0k and E0k, with betaC chosen by material type. Calculate runs once
 * from the constructor and publishes betaC, the relative slenderness, ky and kcy.
 */
using BelveZa.Timber.Library.Models;
using System;
using System.Linq;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public class Eq6_25_Kcy
    {
        public string Equation { get; } = "Eq. 6.25";
        public Eq6_25_Kcy(BeamSection beamSection, BeamParameters beamParameters, double fc0k)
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
        public double Lambda_Rely { get; private set; }
        public double ky { get; private set; }
        public double kcy { get; private set; }

        private void Calculate()
        {
            this.betaC = Section6_3_2_BetaCFactor.GetBetaCFactor(this.BeamSection.TimberMaterial.Type);
            double soR = BeamParameters.Lef_y / BeamSection.TimberSection.iy;
            // Example: Lef_y 3000 and iy 57.7 give 52.0. With fc0k 21, E0k 7400 and betaC 0.2, the
            // relative slenderness is 0.882, ky is 0.947 and kcy is 0.774.
            this.Lambda_Rely = soR / Math.PI * Math.Sqrt(this.BeamSection.TimberMaterial.fc0k / this.BeamSection.TimberMaterial.E0k);
            this.ky = 0.5 * (1 + betaC * (Lambda_Rely - 0.3) + Math.Pow(Lambda_Rely, 2));
            this.kcy = 1 / (this.ky + Math.Sqrt(Math.Pow(ky, 2) - Math.Pow(Lambda_Rely, 2)));
            // Low slenderness would give a value above 1, so the factor is capped. For example,
            // Lef_y 0 with betaC 0.2 gives ky 0.47 and 1 / 0.94 = 1.064, which is capped to 1.
            this.kcy = Math.Min(this.kcy, 1.0);
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
