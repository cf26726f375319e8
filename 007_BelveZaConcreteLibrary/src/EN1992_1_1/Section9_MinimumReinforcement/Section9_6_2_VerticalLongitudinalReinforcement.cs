/*
 * Checks the vertical longitudinal reinforcement of a rectangular section. It compares the total
 * bar area with a minimum of 0.2% and a maximum of 4% of the concrete area. It also compares the
 * widest gap between neighbouring bars in a row with the lesser of three times the height and 0.4.
 * The constructor computes the limits, the total area and the spacing first, then derives the
 * flags from them. The normal-reinforcement flag therefore depends on the two area flags set just
 * before it. Non-rectangular sections throw from the spacing methods.
 */
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement
{
    public class Section9_6_2_VerticalLongitudinalReinforcement
    {
        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public double Asl {  get; }
        public double As_Min {  get; }
        public double As_Max {  get; }
        public double Spacing {  get; }
        public double SpacingMax {  get; }
        public bool IsNormalReinforced {  get; }
        public bool IsBelowMinimumReinforcement {  get; }
        public bool IsAboveMaximumReinforcement {  get; }
        public bool IsSpacingAboveMaximum {  get; }

        internal Section9_6_2_VerticalLongitudinalReinforcement(BeamSection beamSection)
        {
            BeamSection = beamSection;
            ConcreteSection = BeamSection.ConcreteSection;
            // These virtual limits run inside the constructor, so an override can rely only on
            // BeamSection and ConcreteSection, which are assigned above.
            As_Min = GetAsMin();
            As_Max = GetAsMax();
            Asl = ConcreteSection.LongitudinalReinforcements.Sum(item => item.Rebar.As);
            // This is computed before Spacing, so a non-rectangular section throws here first.
            SpacingMax = GetSpacingMax();
            Spacing = GetSpacing();
            IsBelowMinimumReinforcement = GetIsBelowMinimumReinforcement();
            IsAboveMaximumReinforcement = GetIsAboveMaximumReinforcement();
            IsNormalReinforced = GetIsNormalReinforced();
            IsSpacingAboveMaximum = GetIsSpacingAboveMaximum();
        }


        protected virtual double GetAsMax()
        {
            double As_Max = 0.04 * ConcreteSection.Ac;
            return As_Max;
        }

        protected virtual double GetAsMin()
        {
            double As_Min = 0.002 * ConcreteSection.Ac;
            return As_Min;
        }

        private double GetSpacingMax()
        {
            if (ConcreteSection is RectangularConcreteSection section)
            {
                double limit_1 = section.Height * 3;
                double limit_2 = 0.4;
                return Math.Min(limit_1, limit_2);
            }
            else
                throw new Exception($"Wrong concrete section type - {ConcreteSection.GetType()}");
        }

        private double GetSpacing()
        {
            if (ConcreteSection is RectangularConcreteSection section)
            {
                // Bars are grouped into rows by z rounded to 8 decimals, so tiny coordinate noise
                // does not split one row into several.
                var grouped = section.LongitudinalReinforcements
                    .GroupBy(item => Math.Round(item.zPosition, 8));

                var distances = new List<double>();

                foreach (var group in grouped)
                {
                    var coordinates = group.Select(item2 => item2.yPosition)
                        .ToList();

                    coordinates.Sort();

                    // Pairs each sorted y value with the next one. Example: y = 0.05, 0.20, 0.45
                    // gives gaps 0.15 and 0.25. Gaps are rounded to 3 decimals.
                    distances.AddRange(coordinates
                        .Zip(coordinates.Skip(1), (x, y) => Math.Round(y - x, 3))
                        .ToList());
                }

                // The widest gap over all rows is the result. If no row has two bars, spacing
                // stays infinite, which fails the spacing check below.
                double spacing = double.PositiveInfinity;

                if (distances.Any())
                {
                    spacing = distances.Max();
                }

                return spacing;
            }
            else
                throw new Exception($"Wrong concrete section type - {ConcreteSection.GetType()}");
        }

        private bool GetIsBelowMinimumReinforcement()
        {
            // A zero or NaN total area fails the guard, so a section with no bars is reported as
            // both below minimum and above maximum, and never as normal.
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

        private bool GetIsSpacingAboveMaximum()
        {
            // Example: height 0.2 gives min(0.6, 0.4) = 0.4, so an infinite spacing or a gap of
            // 0.45 returns true.
            if (double.IsNaN(SpacingMax) == false
                    && SpacingMax > 0
                    && double.IsNaN(Spacing) == false
                    && Spacing > 0
                    && Spacing <= SpacingMax)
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
