/*
 * Computes the fire-situation km_alpha factor for a single tapered beam using compression
 * perpendicular to grain. It differs from the tension form only in using 1.5 instead of 0.75 in
 * the shear term and fc90k instead of ft90k.
 */
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using System;

namespace BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams
{
    public class Eq6_40_km_alpha_Compression_Fire : Eq_km_alpha_Fire
    {
        public Eq6_40_km_alpha_Compression_Fire(TaperingProperties taperingProperties, TimberMaterial timberMaterial, SectionalForce sectionalForce, double gammaMFi) : base(taperingProperties, timberMaterial, sectionalForce, gammaMFi)
        { }

        public override void Calculate()
        {
            double fmkValue = TimberMaterial.GetBendingStrength(true, true).Item1 / GammaMFi;
            double fvkValue = TimberMaterial.GetShearStrength(true, true).Item1 / GammaMFi;
            double fc90kValue = TimberMaterial.fc90k / GammaMFi;
            double taperingAngleValue = TaperingProperties.TaperingAngle;
            // GammaMFi cancels in every ratio. A larger angle or a lower fc90k raises the
            // denominator and lowers km_alpha below its value of 1 at α = 0.
            km_alpha = 1 / (Math.Sqrt(1 + Math.Pow(fmkValue / (1.5 * fvkValue) * Math.Tan(taperingAngleValue), 2) + Math.Pow(fmkValue / fc90kValue * Math.Tan(taperingAngleValue) * Math.Tan(taperingAngleValue), 2)));
        }
    }
}
