/*
 * Computes the bending resistance MbRd = χLT·Wy·fy/γM1 once, in the constructor. One constructor
 * works out Wy from the BeamSection's cross-section class, and the other takes Wy directly and
 * leaves BeamSection null. Both end by calling Eq6_55, which returns NaN unless Wy > 0 and 0 < χLT
 * ≤ 1.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Reflection.Metadata;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling
{
    public class Eq6_55_MbRd
    {
        public string EquationRtfString { get; } = "MbRd = χLt * Wy * fy / γM1";
        public string EquationLatexString { get; } = @"M_{b,Rd} = \chi_{LT} \cdot W_y \cdot \frac{f_y}{\gamma_{M1}}";
        public string EquationNo { get; } = "Eq. 6.55";
        internal Eq6_55_MbRd(
            double fy,
            double gammaM1,
            double chiLT,
            BeamSection beamSection)
        {
            this.Fy = fy;
            this.GammaM1 = gammaM1;
            this.BeamSection = beamSection;
            this.ChiLT = chiLT;
            // Wy must be set before Eq6_55 runs, because that method reads it. getWy throws for an
            // unknown classification, so construction fails in that case.
            this.Wy = getWy();
            MbRd = Eq6_55();
        }
        /// <summary>
        /// On this path BeamSection is null, so getWy must not be called.
        /// </summary>
        internal Eq6_55_MbRd(
            double fy,
            double gammaM1,
            double chiLT,
            double Wy)
        {
            Fy = fy;
            GammaM1 = gammaM1;
            ChiLT = chiLT;
            this.Wy = Wy;
            MbRd = Eq6_55();
        }
        public double Fy { get; }
        public double GammaM1 { get; }
        public BeamSection BeamSection { get; }
        public double Wy { get; }
        public double ChiLT { get; }
        public double MbRd { get; }
        public string GetEquationLatexStringWithResults(IUnitConverter<GarveZa.Library.Units.BendingMoment> unitConverter)
        {
            // unitConverter is dereferenced, so a null argument throws NullReferenceException.
            return EquationLatexString + " = " + unitConverter.GetDisplayString(MbRd);
        }
        #region Private methods
        private double Eq6_55()
        {
            // With χLT = 0.8, Wy = 1e-3, fy = 355e6 and γM1 = 1.0: 0.8·1e-3·355e6 = 284000, and
            // dividing by 1.0 leaves 284000. χLT = 1.2 or Wy = 0 gives NaN.
            if (Wy > 0 && ChiLT > 0 && ChiLT <= 1)
            {
                var MbRd = ChiLT * Wy * Fy / GammaM1;
                return MbRd;
            }

            return double.NaN;
        }
        private double getWy()
        {
            // Classes 1 and 2 use the plastic modulus and Class 3 the smaller elastic modulus,
            // both taken from the section. Class 4 uses the effective modulus stored on the
            // BeamSection itself.
            switch (BeamSection.Classification)
            {
                case CrossSectionClassification.Class1:
                    return BeamSection.Section.Wpl_Y;

                case CrossSectionClassification.Class2:
                    return BeamSection.Section.Wpl_Y;

                case CrossSectionClassification.Class3:
                    return BeamSection.Section.Welmin_Y;

                case CrossSectionClassification.Class4:
                    return BeamSection.Weffmin_Y;

                default:
                    throw new Exception("Unknown Section Class");
            }
        }
        #endregion
    }
}
