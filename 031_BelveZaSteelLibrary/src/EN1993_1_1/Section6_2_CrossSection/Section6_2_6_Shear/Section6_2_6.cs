/*
 * Checks shear resistance about one axis. Create takes the axis-specific design shear, shear area,
 * second moment of area and first moments at each stress point from a BeamSection, and the
 * protected constructor validates them. Calculate then selects a resistance equation, stores VcRd
 * and builds the Eq6_17 utilization. Calculate must run after construction, which both factory
 * methods do; otherwise VcRd, Eq_VcRd and Eq6_17 stay unset.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear
{
    public class Section6_2_6 : ISectionCalculator
    {
        public bool Calculated { get; private set; } = false;
        public string Description { get; } = "Shear (EN 1993-1-1 6.2.6)";
        public string SectionNo { get; } = "6.2.6";
        internal double VEd { get; }
        protected double Fy { get; }
        protected double GammaM0 { get; }
        protected double Av { get; }
        private double I { get; }
        /// <summary>
        /// Holds pairs of first moment of area and thickness at each stress point, already reduced
        /// to the chosen axis.
        /// </summary>
        private List<(double S, double t)> StressPoints { get; }
        private CrossSectionClassification Classification { get; }
        public double VcRd { get; private set; }

        /// <summary>
        /// Get Checked Utilization from 0.0 -1.00
        /// </summary>
        /// <returns></returns>
        public double Utilization { get; private set; }
        public Eq6_17_ShearUtilization Eq6_17 { get; private set; }
        public IEq_VcRd Eq_VcRd { get; private set; }
        internal static Section6_2_6 Create(BeamSection beamSection, double gammaM0, bool isStrongAxis)
        {
            if (isStrongAxis)
            {
                return CreateForStrongAxis(beamSection,gammaM0);
            }
            else
            {
                return CreateForWeakAxis(beamSection, gammaM0);
            }
        }
        /// <summary>
        /// The strong axis uses VzEd, Av_Z, Iy and each point's Sy. CreateForWeakAxis mirrors this
        /// with VyEd, Av_Y, Iz and Sz.
        /// </summary>
        private static Section6_2_6 CreateForStrongAxis(BeamSection beamSection, double gammaM0)
        {
            List<(double S, double t)> stressPoints = new List<(double S, double t)>();
            foreach (var sp in beamSection.Section.StressPoints)
            {
                stressPoints.Add((sp.Sy, sp.t));
            }
            Section6_2_6 eq = new Section6_2_6(beamSection.SectionalForce.VzEd, beamSection.Fy, gammaM0, beamSection.Section.Av_Z,
                                                                beamSection.Section.Iy, stressPoints, beamSection.Classification);
            eq.Calculate();
            return eq;
        }
        private static Section6_2_6 CreateForWeakAxis(BeamSection beamSection, double gammaM0)
        {
            List<(double S, double t)> stressPoints = new List<(double S, double t)>();
            foreach (var sp in beamSection.Section.StressPoints)
            {
                stressPoints.Add((sp.Sz, sp.t));
            }
            Section6_2_6 eq = new Section6_2_6(beamSection.SectionalForce.VyEd, beamSection.Fy, gammaM0, beamSection.Section.Av_Y,
                                                                beamSection.Section.Iz, stressPoints, beamSection.Classification);
            eq.Calculate();
            return eq;
        }
        protected Section6_2_6(double VEd, double fy,double gammaM0, double Av, double I, List<(double S, double t)> stressPoints,  CrossSectionClassification classification)
        {
            this.VEd = VEd;
            Fy = fy;
            GammaM0 = gammaM0;
            this.Av = Av;
            this.I = I;
            StressPoints = stressPoints;
            Classification = classification;
            // These checks run after assignment. NaN passes them because every comparison with NaN
            // is false, which is why getVcRdCalculator tests Av for NaN again.
            if (Fy <= 0) throw new ArgumentException($"Fy value out of range - {Fy}");
            if (GammaM0 <= 0) throw new ArgumentException($"γM0 value out of range - {GammaM0}");
            if (this.Av <= 0) throw new ArgumentException($"Av value out of range - {this.Av}");
            if (this.I <= 0) throw new ArgumentException($"I value out of range - {this.I}");
            // Any classification outside Class1 to Class4 throws here, so later branches only see
            // those four values.
            if (Classification != CrossSectionClassification.Class1 && Classification != CrossSectionClassification.Class2
                                                                     && Classification != CrossSectionClassification.Class3
                                                                     && Classification != CrossSectionClassification.Class4) throw new ArgumentException($"Classification is out of range - {Classification}");
        }
        protected virtual IEq_VcRd getVcRdCalculator()
        {
            // Class 1 and 2 sections with a numeric area use the plastic Eq. 6.18. Class 3, Class
            // 4 or a NaN area use the elastic Eq. 6.19, evaluated at every stress point.
            if ((Classification == CrossSectionClassification.Class1 || Classification == CrossSectionClassification.Class2) && !double.IsNaN(Av))
            {
                return new Eq6_18_VcRd(Fy, GammaM0, Av);
            }
            else
            {
                List<Eq6_19_VcRd> resistances = new List<Eq6_19_VcRd>();
                foreach (var sp in StressPoints)
                {
                    resistances.Add(new Eq6_19_VcRd(Fy, GammaM0, sp.S, sp.t, I));
                }
                // An empty stress point list returns null, which Calculate turns into a NaN
                // resistance.
                if(resistances != null && resistances.Count >0)
                {
                    // The governing point is the one with the smallest VcRd, so resistances 410,
                    // 380 and infinity select 380. Under the default double ordering NaN sorts
                    // before every number, so one NaN point makes the selected resistance NaN.
                    return resistances.OrderBy(item => item.VcRd).FirstOrDefault();
                }
                else return null;
            }
        }
        protected void Calculate()
        {
            Eq_VcRd = getVcRdCalculator();
            if (Eq_VcRd != null)
            {
                VcRd = Eq_VcRd.VcRd;
            }
            else
            {
                VcRd = double.NaN;
            }
            Eq6_17 = new Eq6_17_ShearUtilization(VEd, VcRd);
            Utilization = Eq6_17.Utilization;
            // Calculated is only set to true here, so a missing or NaN resistance leaves it false.
            if (!double.IsNaN(Utilization)) Calculated = true;
        }
    }
}
