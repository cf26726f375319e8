/*
 * Checks the transverse (shear) reinforcement of a section against spacing and size limits. The
 * constructor first asks whether the section is shear reinforced at all. Only if it is does it
 * read the actual spacing S and work out the maximum spacing, the reduced edge spacing and the
 * edge distance, then compare S against both limits and test the stirrup diameter. Spacing and
 * distance limits handle rectangular and circular sections; the distance method also accepts
 * T-shaped sections, and any other type throws. Results are fixed at construction and exposed as
 * read-only properties.
 */
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement
{
    public class Section9_5_3_ShearReinforcement
    {
        public IConcreteSection ConcreteSection { get; }
        public double S {  get; }
        public double s_cl_tMax { get; }
        public double s_cl_tMaxAtEdge { get; }
        public double DistanceFor_s_cl_tMaxAtEdge { get; }
        public bool IsCheckRelevant { get; }
        public bool IsAboveMaximumSpacing { get; }
        public bool IsAboveMaximumEdgeSpacing { get; }
        public bool IsShearReinforcementAcceptableSize { get; }

        internal Section9_5_3_ShearReinforcement(IConcreteSection concreteSection)
        {
            ConcreteSection = concreteSection;

            // Every value below depends on this flag, so an unreinforced section skips all
            // geometry lookups.
            IsCheckRelevant = concreteSection.IsShearReinforced();

            if (IsCheckRelevant)
            {
                S = ConcreteSection.GetS();

                s_cl_tMax = GetScl_tMax();
                s_cl_tMaxAtEdge = GetScl_tMaxAtEdge();
                DistanceFor_s_cl_tMaxAtEdge = GetDistanceForScl_tMaxAtEdge();
                IsAboveMaximumSpacing = GetIsAboveMaximumSpacing();
                IsAboveMaximumEdgeSpacing = GetIsAboveMaximumSpacingEdgeSpacing();
                IsShearReinforcementAcceptableSize = GetIsShearReinforcementAcceptableSize();
            }
            else
            {
                // Here S, both spacing limits, the edge distance and IsAboveMaximumEdgeSpacing
                // stay at their defaults of 0 and false. An unreinforced section therefore reports
                // no spacing problem and an acceptable size.
                IsAboveMaximumSpacing = false;
                IsShearReinforcementAcceptableSize = true;
            }
        }

        private bool GetIsAboveMaximumSpacing()
        {
            // A limit or spacing that is NaN or not positive fails the guard and counts as above
            // maximum. For example, S = 0 or s_cl_tMax = 0 returns true.
            if (double.IsNaN(s_cl_tMax) == false
                    && s_cl_tMax > 0
                    && double.IsNaN(S) == false
                    && S > 0
                    && S <= s_cl_tMax)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool GetIsAboveMaximumSpacingEdgeSpacing()
        {
            if (double.IsNaN(s_cl_tMaxAtEdge) == false
                    && s_cl_tMaxAtEdge > 0
                    && double.IsNaN(S) == false
                    && S > 0
                    && S <= s_cl_tMaxAtEdge)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool GetIsShearReinforcementAcceptableSize()
        {
            double phiw = 0;

            // This repeats the constructor's condition, so the method still answers false when
            // called on an unreinforced section.
            if (!ConcreteSection.IsShearReinforced())
                return false;

            switch (ConcreteSection)
            {
                case RectangularConcreteSection rectangularConcreteSection:
                    phiw = rectangularConcreteSection.ShearReinforcements
                        .Min(item => item.Rebar.GetActualDiameter());
                    break;
                case CircularConcreteSection circularConcreteSection:
                    phiw = circularConcreteSection.ShearReinforcement.Rebar.GetActualDiameter();
                    break;
                default:
                    throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
            }

            // Takes the largest longitudinal diameter. With no longitudinal bars this is 0, so
            // only the fixed 0.006 floor then applies to the stirrup diameter.
            double phiMax = ConcreteSection.LongitudinalReinforcements
                .Select(item => item.Rebar.GetActualDiameter()).DefaultIfEmpty(0).Max();

            // Example: with a largest bar of 0.025 the limit is max(0.006, 0.25 × 0.025 =
            // 0.00625). An 0.008 stirrup passes, but an 0.006 stirrup fails because it is below
            // 0.00625.
            if (phiw < 0.006 || phiw < 0.25 * phiMax)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Takes the smallest of three limits: 20 times the thinnest longitudinal bar, the smaller
        /// section dimension (or the diameter for a circle), and 0.4. Example: bars of 0.012 and a
        /// 0.3 × 0.5 rectangle give min(0.24, 0.3, 0.4) = 0.24.
        /// </summary>
        protected virtual double GetScl_tMax()
        {
            double phi_l_min = ConcreteSection.LongitudinalReinforcements
                .Select(item => item.Rebar.GetActualDiameter()).DefaultIfEmpty(0).Min();

            // With no longitudinal bars the thinnest diameter defaults to 0, making this limit and
            // the whole result 0. The spacing check then reports above maximum.
            double limit_1 = 20 * phi_l_min;

            double limit_2 = 0;
            switch (ConcreteSection)
            {
                case RectangularConcreteSection rectangularConcreteSection:
                    limit_2 = Math.Min(rectangularConcreteSection.Width, rectangularConcreteSection.Height);
                    break;
                case CircularConcreteSection circularConcreteSection:
                    limit_2 = circularConcreteSection.Diameter;
                    break;
                default:
                    throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
            }

            double limit_3 = 0.4;

            return new List<double>() { limit_1, limit_2, limit_3 }.Min();
        }

        protected virtual double GetScl_tMaxAtEdge() 
        {
            // This calls GetScl_tMax again rather than reading the stored value, so an override of
            // that method also changes the edge limit. Example: 0.6 × 0.24 = 0.144.
            return 0.6 * GetScl_tMax();
        }

        /// <summary>
        /// Returns the largest listed dimension of the section; a T-section contributes its height,
        /// flange width and web width.
        /// </summary>
        private double GetDistanceForScl_tMaxAtEdge()
        {
            List<double> distances = new List<double>();

            switch (ConcreteSection)
            {
                case RectangularConcreteSection rectangularConcreteSection:
                    distances.Add(rectangularConcreteSection.Height);
                    distances.Add(rectangularConcreteSection.Width);
                    break;
                case CircularConcreteSection circularConcreteSection:
                    distances.Add(circularConcreteSection.Diameter);
                    break;
                case TShapeConcreteSection tShapeConcreteSection:
                    distances.Add(tShapeConcreteSection.Height);
                    distances.Add(tShapeConcreteSection.WidthFlange);
                    distances.Add(tShapeConcreteSection.WidthWeb);
                    break;
                default:
                    throw new NotImplementedException("");
            }

            return distances.Max();
        }
    }

}
