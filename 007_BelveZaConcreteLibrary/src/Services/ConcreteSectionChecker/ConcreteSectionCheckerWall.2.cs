/*
 * Runs the wall checks on a set of beam sections and turns them into messages. Create flattens the
 * input, prepares the sectional forces and calls the private constructor. The constructor computes
 * every result once, in order: per-section vertical minimum, transverse-link and bar-spacing
 * checks, the normal-reinforced flag, error messages, geometry validity and critical errors, OK
 * messages, and finally the combined text. Everything is exposed as get-only properties.
 * IsColumnWithWallGeometryAcc9_6_1 is a separate static test of whether all sections have wall
 * proportions.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_2_SpacingOfBars;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services.ConcreteSectionChecker
{
    public class ConcreteSectionCheckerWall : IConcreteSectionChecker
    {
        public static ConcreteSectionCheckerWall Create(IEnumerable<IEnumerable<BeamSection>> beamSectionsList, DesignCode designCode, double GammaS, double GammaC)
        {
            // Sections from all groups are merged into one list, so later checks treat them as a
            // single set.
            var allBeamSections = beamSectionsList.SelectMany(item => item).ToList();
            // SetMEdValueTypes runs on the sectional forces of all merged sections before any
            // check object is built.
            allBeamSections.Select(item => item.SectionalForce).SetMEdValueTypes();
            return new ConcreteSectionCheckerWall(allBeamSections, designCode, GammaS, GammaC);
        }

        public static ConcreteSectionCheckerWall Create(IEnumerable<BeamSection> beamSections, DesignCode designCode, double GammaS, double GammaC)
        {
            return Create(new List<List<BeamSection>>() { beamSections.ToList() }, designCode, GammaS, GammaC);
        }

        /// <summary>
        /// A rectangular section whose length is at least 4 times its thickness has wall geometry
        /// </summary>
        public static bool IsColumnWithWallGeometryAcc9_6_1(IEnumerable<IEnumerable<BeamSection>> beamSectionsList)
        {
            var allBeamSections = beamSectionsList.SelectMany(item => item).ToList();
            // Each distinct concrete section is tested once, even when many beam sections share
            // it.
            var concreteSections = allBeamSections.Select(item => item.ConcreteSection).Distinct().ToList();

            List<bool> checksColumnWall = new List<bool>();

            foreach (var concreteSection in concreteSections)
            {
                var rectangularConcreteSection = concreteSection as RectangularConcreteSection;
                if (rectangularConcreteSection != null)
                {
                    var list = new List<double>() { rectangularConcreteSection.Height, rectangularConcreteSection.Width };

                    // Rounding both sides to 8 decimals keeps an exact 4:1 ratio from failing on
                    // floating-point noise. Example: 1.2 by 0.3 gives 1.2 >= 1.2, so it counts as
                    // a wall.
                    if (Math.Round(list.Max(), 8) >= Math.Round(4 * list.Min(), 8)) checksColumnWall.Add(true); // acording to EN1992-1-1 9.6.1 a wall has a length of at least 4 times its thickness
                    else checksColumnWall.Add(false);
                }
                else checksColumnWall.Add(false);
            }

            // An empty input makes TrueForAll hold and returns true. A mix of wall and non-wall
            // sections throws.
            if (checksColumnWall.TrueForAll(item => item == true)) return true;
            else if (checksColumnWall.TrueForAll(item => item == false)) return false;
            else throw new Exception("Different column and wall concrete Sections");
        }

        /// <summary>
        /// Both messages stay empty strings unless the constructor finds at least one error of that
        /// kind.
        /// </summary>
        public string ErrorMessage { get; } = "";
        public string CriticalErrorMessage { get; } = "";

        private ConcreteSectionCheckerWall(List<BeamSection> beamSections, DesignCode designCode, double GammaS, double GammaC)
        {
            BeamSections = beamSections;
            DesignCode = designCode;

            this.GammaS = GammaS;
            this.GammaC = GammaC;

            // The check lists must be filled before the flag, error and OK steps below, because
            // those steps only read them.
            VerticalLongitudinalReinforcement = GetVerticalLongitudinalReinforcement();
            TransverseReinforcement = GetTransversReinforcement();
            SpacingOfBarsChecks = GetSpacingOfBarsChecks();

            IsNormalReinforced = GetNormalReinforced();

            ErrorMessages = GetErrorMessages();
            if (ErrorMessages != null && ErrorMessages.Count > 0)
            {
                ErrorMessage = ErrorMessages.First();
            }

            // The default interface members are internal and reachable only through the interface,
            // hence the casts.
            IsGeometryValid = ((IConcreteSectionChecker)this).GetIsGeometryValid();
            CriticalErrorMessages = ((IConcreteSectionChecker)this).GetAllInvalidErrorMessages();
            if (CriticalErrorMessages != null && CriticalErrorMessages.Count > 0)
            {
                CriticalErrorMessage = CriticalErrorMessages.First();
            }

            OKMessages = GetOKMessages();
            // Combining must come last, since it reads the OK, error and critical lists set above.
            AllMessages = ((IConcreteSectionChecker)this).GetAllMessages();
        }

        public List<BeamSection> BeamSections { get; }
        public DesignCode DesignCode { get; }
        public double GammaS { get; }
        public double GammaC { get; }

        public List<Section9_6_2_VerticalLongitudinalReinforcement> VerticalLongitudinalReinforcement { get; }
        public List<Section9_6_4_TransverseReinforcement> TransverseReinforcement { get; }
        public List<Section8_2> SpacingOfBarsChecks { get; }

        public bool IsNormalReinforced { get; }
        public List<string> ErrorMessages { get; }
        public bool IsGeometryValid { get; }
        public List<string> CriticalErrorMessages { get; }
        public List<string> OKMessages { get; }
        public string AllMessages { get; }

        private List<Section9_6_2_VerticalLongitudinalReinforcement> GetVerticalLongitudinalReinforcement()
        {
            List<Section9_6_2_VerticalLongitudinalReinforcement> verticalLongitudinalReinforcements = new List<Section9_6_2_VerticalLongitudinalReinforcement>();

            foreach (var beamSection in BeamSections)
            {
                // The design code chooses which vertical minimum-reinforcement class is built, for
                // example the Serbian annex variant.
                verticalLongitudinalReinforcements.Add(DesignCode.GetMinimumVerticalLongitudinalReinforcement_Wall(beamSection));
            }

            return verticalLongitudinalReinforcements;
        }

        private List<Section9_6_4_TransverseReinforcement> GetTransversReinforcement()
        {
            var reinforcements = new List<Section9_6_4_TransverseReinforcement>();

            foreach (var beamSection in BeamSections)
            {
                reinforcements.Add(new Section9_6_4_TransverseReinforcement(beamSection));
            }

            return reinforcements;
        }

        private List<Section8_2> GetSpacingOfBarsChecks()
        {
            var reinforcementSpacings = new List<Section8_2>();

            foreach (var beamSection in BeamSections)
            {
                reinforcementSpacings.Add(DesignCode.GetSection8_2(beamSection.ConcreteSection, ConcreteSectionType.Wall));
            }

            return reinforcementSpacings;
        }

        private bool GetNormalReinforced()
        {
            // One section that is not normally reinforced makes the whole set false; an empty list
            // gives true.
            var item = VerticalLongitudinalReinforcement.Find(item => !item.IsNormalReinforced);
            if (item != null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private List<string> GetErrorMessages()
        {
            var errors = new List<string>();

            // Each check reports only the first failing section found in list order, so the values
            // shown are that section's values.
            var min = VerticalLongitudinalReinforcement.Find(item => item.IsBelowMinimumReinforcement);
            if (min != null)
            {
                // Areas are multiplied by 1e6 for mm², so they are held in m². Example: 0.0008
                // gives 800 mm². N0 groups thousands according to the current culture.
                errors.Add($@"Not OK - Concrete section is not minimum reinforced - A_{{sl}} = {(min.Asl * 1e6).ToString("N0")}mm² < A_{{sl,min}} = {(min.As_Min * 1e6).ToString("N0")}mm²");
            }

            var max = VerticalLongitudinalReinforcement.Find(item => item.IsAboveMaximumReinforcement);
            if (max != null)
            {
                errors.Add($@"Not OK - Concrete section is over reinforced - A_{{sl}} = {(max.Asl * 1e6).ToString("N0")}mm² > A_{{sl,max}} = {(max.As_Max * 1e6).ToString("N0")}mm²");
            }

            var spacing = VerticalLongitudinalReinforcement.Find(item => item.IsSpacingAboveMaximum);
            if (spacing != null)
            {
                // Spacing is multiplied by 1e3, so it is held in metres. Example: 0.35 shows as
                // 350mm.
                errors.Add($@"Not OK - Longitudinal reinforcement spacing is too large - S = {(spacing.Spacing * 1e3).ToString("N0")}mm > S_{{max}} = {(spacing.SpacingMax * 1e3).ToString("N0")}mm");
            }

            var verticalHorizSpacingOfBars = SpacingOfBarsChecks.Find(item => item.IsBelowHorizontalSpacing || item.IsBelowVerticalSpacing);
            if (verticalHorizSpacingOfBars != null)
            {
                errors.Add($@"Not OK - Vertical or horizontal spacing of rebars acc. EN1992-1-1 8.2(2)");
            }

            // A section needing links under either 9.6.4 rule produces a single shared message.
            var transversReinforcement = TransverseReinforcement.Find(item => item.TransverseReinforcementShouldBeUsedAcc9_6_4_1 || item.TransverseReinforcementShouldBeUsedAcc9_6_4_2);
            if (transversReinforcement != null)
            {
                errors.Add($@"Not OK - Transvers reinforcement in the form of links should be provided acc. EN1992-1-1 9.6.4");
            }

            return errors;
        }

        private List<string> GetOKMessages()
        {
            var OKMessages = new List<string>();

            // TrueForAll holds on an empty list, so with no sections these OK messages are still
            // added.
            var min = VerticalLongitudinalReinforcement.TrueForAll(item => !item.IsBelowMinimumReinforcement);
            if (min)
            {
                OKMessages.Add(@"OK - Concrete section is minimum longitudinal reinforced - A_{s,min} < A_{sl}");
            }

            var max = VerticalLongitudinalReinforcement.TrueForAll(item => !item.IsAboveMaximumReinforcement);
            if (max)
            {
                OKMessages.Add(@"OK - Concrete section longitudinal reinforcement is below maximum - A_{sl} < A_{sl,max}");
            }

            var spacing = VerticalLongitudinalReinforcement.TrueForAll(item => !item.IsSpacingAboveMaximum);
            if (spacing)
            {
                OKMessages.Add(@"OK - Longitudinal reinforcement spacing is below maximum - S < S_{max}");
            }
            var verticalHorizSpacingOfBars = SpacingOfBarsChecks.TrueForAll(item => !item.IsBelowHorizontalSpacing && !item.IsBelowVerticalSpacing);
            // Unlike the checks above, this OK message needs at least one spacing check to exist.
            if (SpacingOfBarsChecks != null && SpacingOfBarsChecks.Count > 0 && verticalHorizSpacingOfBars)
            {
                OKMessages.Add($@"OK - Vertical or horizontal spacing of rebars acc. EN1992-1-1 8.2(2)");
            }

            // Links count as not required only when neither 9.6.4 rule asks for them and the
            // section has no shear reinforcement.
            var transversReinforcement = TransverseReinforcement.TrueForAll(item => item.TransverseReinforcementShouldBeUsedAcc9_6_4_1 == false
                                                                                 && item.TransverseReinforcementShouldBeUsedAcc9_6_4_2 == false
                                                                                 && item.ConcreteSection.IsShearReinforced() == false);
            if (transversReinforcement)
            {
                OKMessages.Add($@"OK - Transvers reinforcement need not be provided acc. EN1992-1-1 9.6.4");
            }

            return OKMessages;
        }
    }
}
