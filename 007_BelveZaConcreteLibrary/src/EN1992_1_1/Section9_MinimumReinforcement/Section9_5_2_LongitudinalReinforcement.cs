using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement
{
    /// <summary>
    /// The minimum area of longitudinal reinforcement for structural members in compression (nominal cross-section) is given by:<br></br>
    /// Where:<br></br>
    /// A_s,min:  is the minimum area of longitudinal reinforcement<br></br>
    /// A_c:      is the cross-sectional area of of the concrete<br></br>
    /// f_yk:     is the characteristic yield strength of the reinforcement<br></br>
    /// gamma_s:  is the partial factor for reinforcing steel<br></br>
    /// N_Ed:     is the design value of the axial compression force<br></br>
    ///
    /// <ul>
    /// <li> Source: 
    ///      Eurocode 2: Design of concrete structures - Part 1-1: General rules and rules for buildings
    ///      EN 1992-1-1:2004/AC:2010
    ///      </li>
    ///      <li> Reference: 
    /// Section: 9.5.2
    /// </li>
    /// </ul>
    /// </summary>
    public class Section9_5_2_LongitudinalReinforcement
    {
        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection {  get; }
        public double GammaS { get; }
        public double fyk { get; }
        public double Asl { get; }
        public double As_Min { get; }
        public double As_Max { get; }
        public bool IsNormalReinforced { get; }
        public bool IsBelowMinimumReinforcement { get; }
        public bool IsAboveMaximumReinforcement { get; }
        public bool IsLongitudinalReinforcementAcceptableSize { get; }

        /// <summary>
        /// Steps run in dependency order: fyk feeds As_Min, Asl and both limits feed the two flags,
        /// and those flags feed IsNormalReinforced; reordering would read default zeros.
        /// </summary>
        internal Section9_5_2_LongitudinalReinforcement(BeamSection beamSection, double gammaS)
        {
            BeamSection = beamSection;
            GammaS = gammaS;
            ConcreteSection = BeamSection.ConcreteSection;
            fyk = GetFyk();
            As_Min = GetAsMin();
            As_Max = GetAsMax();
            Asl = ConcreteSection.LongitudinalReinforcements.Sum(item => item.Rebar.As);
            IsBelowMinimumReinforcement = GetIsBelowMinimumReinforcement();
            IsAboveMaximumReinforcement = GetIsAboveMaximumReinforcement();
            IsNormalReinforced = GetIsNormalReinforced();
            IsLongitudinalReinforcementAcceptableSize = GetIsLongitudinalReinforcementAcceptableSize();
        }

        protected virtual double GetAsMax()
        {
            // Upper limit is 4 % of the concrete area, e.g. Ac = 0.09 m² gives As_Max = 0.0036 m².
            double As_Max = 0.04 * ConcreteSection.Ac;
            return As_Max;
        }

        protected virtual double GetAsMin()
        {
            // Only a negative NEd is treated as compression here; zero or tension leaves the
            // force-based limit at zero.
            double NEd = BeamSection.SectionalForce.NEd;
            // Design yield stress; if the section has no longitudinal bars fyk is NaN, the
            // force-based limit becomes NaN, and Math.Max returns NaN.
            double sigmaPlus_s_yd = fyk / GammaS;

            double As_topLimit = 0;

            if (NEd < 0)
            {
                // Example: NEd = -1000 kN with fyk/gammaS = 435 MPa gives 0.1 * 1.0 MN / 435 MPa ≈
                // 2.3e-4 m².
                As_topLimit = 0.1 * Math.Abs(NEd) / sigmaPlus_s_yd;
            }

            // Floor of 0.2 % of Ac, e.g. Ac = 0.09 m² gives 1.8e-4 m²; the larger of the two
            // limits governs.
            double As_bottomLimit = 0.002 * ConcreteSection.Ac;

            return Math.Max(As_topLimit, As_bottomLimit);
        }

        /// <summary>
        /// The highest fyk among the longitudinal bars is used; with no bars the result is NaN.
        /// </summary>
        private double GetFyk()
        {
            List<ReinforcementMaterial> reinforcementMaterials = ConcreteSection.LongitudinalReinforcements
                .Select(item => item.Material).ToList();

            if (reinforcementMaterials != null && reinforcementMaterials.Count > 0)
            {
                double maxFyk = reinforcementMaterials.Max(item => item.fyk);
                return maxFyk;
            }
            else
            { return double.NaN; }
        }

        /// <summary>
        /// Any NaN, zero or negative value counts as below minimum, so an unreinforced section or
        /// an undefined limit is flagged.
        /// </summary>
        private bool GetIsBelowMinimumReinforcement()
        {
            if (double.IsNaN(As_Min) == false
                    && As_Min > 0
                    && double.IsNaN(Asl) == false
                    && Asl > 0
                    && Asl >= As_Min)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Any NaN, zero or non-positive value reports as above maximum, so one empty section is
        /// flagged on both sides.
        /// </summary>
        private bool GetIsAboveMaximumReinforcement()
        {
            if (double.IsNaN(As_Max) == false
                    && As_Max > 0
                    && double.IsNaN(Asl) == false
                    && Asl > 0
                    && Asl <= As_Max)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool GetIsNormalReinforced()
        {
            if (IsBelowMinimumReinforcement == false
                && IsAboveMaximumReinforcement == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected virtual double GetPhiMin()
        {
            return 0.008;
        }

        /// <summary>
        /// With an empty bar list the smallest diameter is taken as zero, so a section without
        /// longitudinal bars is reported as not acceptable.
        /// </summary>
        private bool GetIsLongitudinalReinforcementAcceptableSize()
        {
            double phi_min = ConcreteSection.LongitudinalReinforcements.Select(item => item.Rebar.GetActualDiameter()).DefaultIfEmpty(0).Min();
            // The smallest bar decides: a single bar under 8 mm fails the whole section.
            if (phi_min < GetPhiMin())
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

}
