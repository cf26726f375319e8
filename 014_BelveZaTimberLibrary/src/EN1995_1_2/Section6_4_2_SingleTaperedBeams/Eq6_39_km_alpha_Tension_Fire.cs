/*
 * Computes the fire-situation km_alpha factor for a single tapered beam using tension
 * perpendicular to grain (ft90k): km_alpha = 1 / sqrt(1 + (fm/(0.75·fv)·tanα)² +
 * (fm/ft90·tan²α)²), with each strength divided by GammaMFi first.
 */
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using System;

namespace BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams
{
    public class Eq6_39_km_alpha_Tension_Fire : Eq_km_alpha_Fire
    {
        public Eq6_39_km_alpha_Tension_Fire(TaperingProperties taperingProperties, TimberMaterial timberMaterial, SectionalForce sectionalForce, double gammaMFi) : base(taperingProperties, timberMaterial, sectionalForce, gammaMFi)
        { }

        public override void Calculate()
        {
            double fmkValue = TimberMaterial.GetBendingStrength(true, true).Item1 / GammaMFi;
            double fvkValue = TimberMaterial.GetShearStrength(true, true).Item1 / GammaMFi;
            double ft90kValue = TimberMaterial.ft90k / GammaMFi;
            double taperingAngleValue = TaperingProperties.TaperingAngle;
            // Only strength ratios appear, so GammaMFi cancels out. Math.Tan needs the angle in
            // radians, and at α = 0 both terms vanish, giving km_alpha = 1.
            km_alpha = 1 / (Math.Sqrt(1 + Math.Pow(fmkValue / (0.75 * fvkValue) * Math.Tan(taperingAngleValue), 2) + Math.Pow(fmkValue / ft90kValue * Math.Tan(taperingAngleValue) * Math.Tan(taperingAngleValue), 2)));
        }
    }
}
