/*
 * Checks whether the longitudinal bars of a concrete section keep their minimum clear spacing,
 * both within a layer and between layers. The constructor runs two checks and stores their
 * results, so each instance is a fixed snapshot of the section it was given. The bars are split
 * into two groups: bars that are RebarInNet and all other bars. Each group is checked on its own,
 * so a net bar is never compared with a loose bar. Every check compares each bar with every other
 * bar in its group. The two minimum spacings come from virtual methods, which derived classes can
 * override.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section8_3_MandrelDiameters;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.NationalAnnex;
using BelveZa.Concrete.Library.NationalAnnex.NONA.Section8_2_SpacingOfBars;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_2_SpacingOfBars
{
    public class Section8_2
    {
        /// <summary>
        /// All results are worked out here, so changes made to the section after construction are
        /// not reflected. The reinforcement is acceptable only when neither spacing check finds a
        /// pair of bars that are too close.
        /// </summary>
        internal Section8_2(IConcreteSection concreteSection,ConcreteSectionType sectionType = ConcreteSectionType.Beam)
        {
            ConcreteSection = concreteSection;
            SectionType = sectionType;
            // This must be assigned before the two spacing checks, because both of them read dg to
            // get the minimum spacings.
            dg = concreteSection.Material.dg;
            IsBelowVerticalSpacing = GetIsBelowVerticalSpacing();
            IsBelowHorizontalSpacing = GetIsBelowHorizontalSpacing();

            // IsCompressible is initialised to true and is not assigned anywhere else in this
            // class, so here the outcome depends only on the two spacing checks.
            if (!IsBelowVerticalSpacing &&
                !IsBelowHorizontalSpacing &&
                IsCompressible)
            {
                IsAcceptableReinforcement = true;
            }
            else
            {
                IsAcceptableReinforcement = false;
            }
        }

        public IConcreteSection ConcreteSection { get; }
        public ConcreteSectionType SectionType { get; }
        public bool IsAcceptableReinforcement { get; }
        public bool IsBelowVerticalSpacing { get; }
        public bool IsBelowHorizontalSpacing { get; }
        public bool IsCompressible { get; } = true;
        public double dg { get; }



        /// <summary>
        /// A failure in either group, loose layer bars or net bars, makes the whole section fail
        /// the vertical check.
        /// </summary>
        private bool GetIsBelowVerticalSpacing()
        {
            bool isBelowVerticalSpacingLayer = GetIsBelowVerticalSpacing(ConcreteSection.LongitudinalReinforcements.Where(item => item.Rebar is not RebarInNet));
            bool isBelowVerticalSpacingNet = GetIsBelowVerticalSpacing(ConcreteSection.LongitudinalReinforcements.Where(item => item.Rebar is RebarInNet));
            return isBelowVerticalSpacingLayer || isBelowVerticalSpacingNet;
        }


        private bool GetIsBelowHorizontalSpacing()
        {
            bool isBelowHorizontalSpacingLayer = GetIsBelowHorizontalSpacing(ConcreteSection.LongitudinalReinforcements.Where(item => item.Rebar is not RebarInNet));
            bool isBelowHorizontalSpacingNet = GetIsBelowHorizontalSpacing(ConcreteSection.LongitudinalReinforcements.Where(item => item.Rebar is RebarInNet));
            return isBelowHorizontalSpacingLayer || isBelowHorizontalSpacingNet;
        }

        /// <summary>
        /// For each bar, it first finds the other bars that overlap it sideways: their y distance
        /// is less than the within-layer spacing plus both radii. It then fails if any of those
        /// bars also lies too close vertically. For example, take two 0.020 bars with dg 0.016. The
        /// spacing is max(0.020, 0.021, 0.02) = 0.021, so the threshold is 0.021 + 0.01 + 0.01 =
        /// 0.041. Bars 0.030 apart in y and 0.035 apart in z return true.
        /// </summary>
        private bool GetIsBelowVerticalSpacing(IEnumerable<LongitudinalReinforcement> longitudinalReinforcements)
        {
            foreach (var reinforcement in longitudinalReinforcements)
            {

                double spacingSettingI = GetMinSpacingWithinLayer(dg, reinforcement.Rebar.GetActualDiameter());

                double minSpace = GetMinSpacingBetweenLayers(dg, reinforcement.Rebar.GetActualDiameter());


                // The current bar is removed from a copy of the group so that it is not compared
                // with itself. The input enumerable itself is left unchanged.
                List<LongitudinalReinforcement> reinforcements = new List<LongitudinalReinforcement>();
                reinforcements.AddRange(longitudinalReinforcements);
                reinforcements.Remove(reinforcement);

                foreach (var otherReinforcement in reinforcements)
                {
                    // Both sides are rounded to 8 decimals so that floating-point noise does not
                    // make a bar that sits exactly at the limit count as too close.
                    var left = Math.Round(Math.Abs(reinforcement.yPosition - otherReinforcement.yPosition), 8);
                    var right = Math.Round(spacingSettingI + reinforcement.Rebar.GetActualRadius() + otherReinforcement.Rebar.GetActualRadius(), 8);
                    if (left < right)
                    {

                        double minSpaceBetweenItem = Math.Abs(reinforcement.zPosition - otherReinforcement.zPosition);

                        
                        double ss = Math.Round(minSpace + reinforcement.Rebar.GetActualRadius() + otherReinforcement.Rebar.GetActualRadius(),8);
                        if (Math.Round(minSpaceBetweenItem,8) < ss)
                            return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// This mirrors the vertical check. Bars whose z distance is below the between-layer
        /// threshold are treated as being in the same layer. The check fails if their y distance is
        /// below the within-layer spacing plus both radii.
        /// </summary>
        private bool GetIsBelowHorizontalSpacing(IEnumerable<LongitudinalReinforcement> longitudinalReinforcements)
        {
            foreach (var reinforcement in longitudinalReinforcements)
            {

                double spacingSettingI = GetMinSpacingWithinLayer(dg, reinforcement.Rebar.GetActualDiameter());

                double minSpace = GetMinSpacingBetweenLayers(dg, reinforcement.Rebar.GetActualDiameter());


                List<LongitudinalReinforcement> reinforcements = new List<LongitudinalReinforcement>();
                reinforcements.AddRange(longitudinalReinforcements);
                reinforcements.Remove(reinforcement);

                foreach (var otherReinforcement in reinforcements)
                {
                    var left = Math.Round(Math.Abs(reinforcement.zPosition - otherReinforcement.zPosition), 8);
                    var right = Math.Round(minSpace + reinforcement.Rebar.GetActualRadius() + otherReinforcement.Rebar.GetActualRadius(), 8);
                    if (left < right)
                    {

                        double minSpaceBetweenItem = Math.Abs(reinforcement.yPosition - otherReinforcement.yPosition);


                        double ss = Math.Round(spacingSettingI + reinforcement.Rebar.GetActualRadius() + otherReinforcement.Rebar.GetActualRadius(), 8);
                        if (Math.Round(minSpaceBetweenItem, 8) < ss)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Both hooks return the same base value here. A derived class can override either one to
        /// give the within-layer and between-layer spacings different rules.
        /// </summary>
        protected virtual double GetMinSpacingWithinLayer(double dg, double nominelDiameter)
        {
            return GetMinSpacing(dg, nominelDiameter);
        }
        protected virtual double GetMinSpacingBetweenLayers(double dg, double nominelDiameter)
        {
            return GetMinSpacing(dg, nominelDiameter);
        }

        internal static double GetMinSpacing(double dg, double nominelDiameter)
        {
            double k1 = 1.0;
            return GetMinSpacing(dg, nominelDiameter, k1);
        }
        /// <summary>
        /// The result is the largest of k1 times the diameter, dg + 0.005 and 0.02, rounded up to
        /// the next thousandth (whole millimetres when the input is in metres). For example, dg
        /// 0.016 and a 0.012 bar give max(0.012, 0.021, 0.02) = 0.021. A raw value of 0.0212
        /// becomes 0.022.
        /// </summary>
        internal static double GetMinSpacing(double dg, double nominelDiameter, double k1)
        {
            double smallRest = 0.005;
            double spacingSimplification = Math.Ceiling(Math.Max(Math.Max(k1 * nominelDiameter, dg + smallRest), 0.02) * 1000) / 1000;
            return spacingSimplification;
        }
    }
}
