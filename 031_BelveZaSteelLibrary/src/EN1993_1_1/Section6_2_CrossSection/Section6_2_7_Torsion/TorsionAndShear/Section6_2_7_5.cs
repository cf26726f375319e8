/*
 * Checks a cross-section for combined shear, torsion and bending. The constructor reads forces and
 * geometry from a BeamSection, finds the largest combined shear stress over all stress points and
 * the bending stresses from both moments, and passes them with fy and γM0 to Section6_2_1. The
 * utilization of that object becomes this check's utilization. All work happens in the
 * constructor, in this order: torque split, input checks, shear stress, normal stress, then
 * Section6_2_1.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear
{
    public class Section6_2_7_5 : ISectionCalculator
    {
        public bool Calculated { get; } = false;
        public string Description { get; } = "Torsion and Shear (EN 1993-1-1 6.2.7(5))";
        public string SectionNo { get; } = "6.2.7(5)";
        public double VEd { get; }
        public double TtEd { get; }
        public double TwEd { get; }
        public double SigmaXEd { get; }
        public double SigmaZEd { get; }
        public BeamSection BeamSection { get; }
        public double Fy { get; }
        public double GammaM0 { get; }
        public Section Section { get; }
        public double Tau_Ed { get; }
        public double Utilization { get; }
        internal StressCalculator StressCalculator { get; } = new StressCalculator();
        public Section6_2_1 Section6_2_1 { get; }

        internal Section6_2_7_5(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            VEd = BeamSection.SectionalForce.VzEd;

            // Warping torque is kept separate only when every stress point has a numeric SOmega.
            // Otherwise TwEd is added to the St Venant torque and set to zero, so no warping shear
            // stress is computed later.
            if (beamSection.Section.StressPoints.All(item => !double.IsNaN(item.SOmega)))
            {
                TtEd = BeamSection.SectionalForce.TtEd;
                TwEd = BeamSection.SectionalForce.TwEd;
            }
            else
            {
                TtEd = BeamSection.SectionalForce.TtEd + BeamSection.SectionalForce.TwEd;
                TwEd = 0;
            }
            Fy = BeamSection.Fy;
            GammaM0 = gammaM0;
            Section = BeamSection.Section;
            // The input check runs after Fy, γM0 and Section are read and before any stress is
            // computed, so non-positive material values throw ArgumentException first.
            checkInput();
            Tau_Ed = getTauEd();
            // SigmaXEd holds the sum of the bending stresses about both axes, and SigmaZEd is
            // passed as zero. Example: 120 from MyEd plus 40 from MzEd gives 160.
            SigmaXEd = getSigmaXEd() + getSigmaZEd();
            SigmaZEd = 0;
            Section6_2_1 = new Section6_2_1(SigmaXEd, SigmaZEd, Tau_Ed, Fy, GammaM0);
            
            Utilization = Section6_2_1.Utilization;
            if (!double.IsNaN(Utilization)) Calculated = true;
        }
        private double getTauEd()
        {
            List<double> tauEds = new List<double>();
            // Seeding the list with 0 keeps Max from failing when there are no stress points, and
            // makes the result zero in that case.
            tauEds.Add(0);
            if (Section.StressPoints != null && Section.StressPoints.Count > 0)
            {
                foreach (StressPoint stressPoint in Section.StressPoints)
                {
                    double tauED = Math.Abs(StressCalculator.GetTauEd(Section, stressPoint, BeamSection.SectionalForce));
                    double tauTed = Math.Abs(StressCalculator.GetTauTEd(Section, stressPoint, TtEd));
                    double tauWEd = 0;

                    if (TwEd != 0) tauWEd = Math.Abs(StressCalculator.GetTauWEd(Section, stressPoint, TwEd));
                    
                    // The three components are added as magnitudes at each point, so their signs
                    // never cancel. The largest sum over all points is returned.
                    double totalTauEds = tauED + tauTed + tauWEd;

                    tauEds.Add(totalTauEds);
                }
            }
            return tauEds.Max();
        }
        private double getSigmaEd(double W, double MEd)
        {
            // A zero or NaN moment gives zero stress whatever W is. A nonzero moment with a NaN or
            // non-positive W gives NaN, which makes SigmaXEd NaN. Example: MEd = -30e6 and W =
            // 250e3 give 120.
            if (!double.IsNaN(MEd) && MEd != 0)
            {
                if (!double.IsNaN(W) && W > 0)
                {
                    double sigmaD = Math.Abs(MEd) / W;
                    return sigmaD;
                }
                else
                {
                    return double.NaN;
                }
            }
            else
                return 0;
        }
        private double getSigmaXEd()
        {
            double W = getWy();
            double MEd = BeamSection.SectionalForce.MyEd;
            return getSigmaEd(W, MEd);
        }
        private double getSigmaZEd()
        {
            double W = getWz();
            double MEd = BeamSection.SectionalForce.MzEd;
            return getSigmaEd(W, MEd);
        }
        private double getWy()
        {
            // Class 1 to 3 use the minimum elastic modulus of the gross section, and Class 4 uses
            // the minimum effective modulus from BeamSection. getWz follows the same rule about z,
            // and any other classification gives NaN.
            switch (BeamSection.Classification)
            {
                case Enums.CrossSectionClassification.Class1:
                case Enums.CrossSectionClassification.Class2:
                case Enums.CrossSectionClassification.Class3:
                    return Section.Welmin_Y;
                case Enums.CrossSectionClassification.Class4:
                    return BeamSection.Weffmin_Y;
                default:
                    return double.NaN;
            }
        }
        private double getWz()
        {
            switch (BeamSection.Classification)
            {
                case Enums.CrossSectionClassification.Class1:
                case Enums.CrossSectionClassification.Class2:
                case Enums.CrossSectionClassification.Class3:
                    return Section.Welmin_Z;
                case Enums.CrossSectionClassification.Class4:
                    return BeamSection.Weffmin_Z;
                default:
                    return double.NaN;
            }
        }
        private void checkInput()
        {
            if (Fy <= 0) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM0 <= 0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
            if (Section == null) throw new ArgumentException($"Section is not set");
        }
    }
}
