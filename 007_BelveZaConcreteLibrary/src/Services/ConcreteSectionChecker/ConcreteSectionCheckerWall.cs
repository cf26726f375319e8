/*
 * Runs the wall reinforcement checks on a pooled set of beam sections and reports them as error
 * and OK messages. It follows the same path as the column checker. Create flattens the lists and
 * marks MEd value types, and the private constructor fills every check list before the flags and
 * messages. Two wall checks are added: vertical longitudinal reinforcement from 9.6.2 and
 * transverse links from 9.6.4. The longitudinal and shear minimums still use the column methods on
 * DesignCode, while bar spacing is requested for the Wall type. IsColumnWithWallGeometryAcc9_6_1
 * is a separate static test of whether a set of sections has wall proportions.
 */
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_2_SpacingOfBars;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using System;

namespace BelveZa.Concrete.Library.Services.ConcreteSectionChecker
{
    public class ConcreteSectionCheckerWall : IConcreteSectionChecker
    {
        /// <summary>
        /// Pools all inner lists into one, in order, and passes the forces of every section to
        /// SetMEdValueTypes together before building the checker.
        /// </summary>
        public static ConcreteSectionCheckerWall Create(IEnumerable<IEnumerable<BeamSection>> beamSectionsList, DesignCode designCode, double GammaS, double GammaC)

        {
            var beamSections = beamSectionsList.SelectMany(item => item).ToList();

            beamSections.Select(item => item.SectionalForce).SetMEdValueTypes();

            return new ConcreteSectionCheckerWall(beamSections, designCode, GammaS, GammaC);

        }

        /// <summary>
        /// Wraps a single section list as the only inner list, so both overloads share one path.
        /// </summary>
        public static ConcreteSectionCheckerWall Create(IEnumerable<BeamSection> beamSections, DesignCode designCode, double GammaS, double GammaC)
        {
            return Create([beamSections.ToList()], designCode, GammaS, GammaC);
        }

        /// <summary>
        /// A rectangular section whose length is at least 4 times its thickness has wall geometry
        /// </summary>
        public static bool IsColumnWithWallGeometryAcc9_6_1(IEnumerable<IEnumerable<BeamSection>> beamSectionsList)
        {
            // Repeated concrete sections are reduced with Distinct, which uses the section type's
            // equality, so a section shared by many beam sections is tested once.
            var allBeamSections = beamSectionsList.SelectMany(item => item).ToList();
            var concreteSections = allBeamSections.Select(item => item.ConcreteSection).Distinct().ToList();

            List<bool> checksColumnWall = new List<bool>();

            foreach (var concreteSection in concreteSections)
            {
                // A section that is not a RectangularConcreteSection counts as non-wall geometry.
                var rectangularConcreteSection = concreteSection as RectangularConcreteSection;
                if (rectangularConcreteSection != null)
                {
                    var list = new List<double>() { rectangularConcreteSection.Height, rectangularConcreteSection.Width };

                    // Compares the longer side with four times the shorter one, so orientation
                    // does not matter. Both sides are rounded to 8 decimals so floating-point
                    // noise cannot flip an exact 4:1 ratio. Example: 1.2 by 0.3 gives 1.2 >= 1.2,
                    // which is a wall; 1.0 by 0.3 gives 1.0 < 1.2, which is not.
                    if (Math.Round(list.Max(), 8) >= Math.Round(4 * list.Min(), 8)) checksColumnWall.Add(true); // acording to EN1992-1-1 9.6.1 a wall has a length of at least 4 times its thickness
                    else checksColumnWall.Add(false);
                }
                else checksColumnWall.Add(false);
            }

            // The result must be the same for every distinct section. All true gives true, all
            // false gives false, and a mix throws. With no sections, TrueForAll holds on the empty
            // list, so the result is true.
            if (checksColumnWall.TrueForAll(item => item == true)) return true;
            else if (checksColumnWall.TrueForAll(item => item == false)) return false;
            else throw new Exception("Different column and wall concrete Sections");
        }


        /// <summary>
        /// The reinforcement lists must exist before GetNormalReinforced, which reads both
        /// MinimumLongitudinalReinforcement and VerticalLongitudinalReinforcement. They must also
        /// exist before the message methods, which read all five lists.
        /// </summary>
        private ConcreteSectionCheckerWall(List<BeamSection> beamSections, DesignCode designCode, double GammaS, double GammaC)
        {
            BeamSections = beamSections;
            DesignCode = designCode;
            this.GammaS = GammaS;
            this.GammaC = GammaC;

            MinimumLongitudinalReinforcement = GetMinimumLongitudinalReinforcement();
            MinimumShearReinforcement = GetMinimumShearReinforcement();
            VerticalLongitudinalReinforcement = GetVerticalLongitudinalReinforcement();
            TransverseReinforcement = GetTransversReinforcement();

            SpacingOfBarsChecks = GetSpacingOfBarsChecks();


            IsNormalReinforced = GetNormalReinforced();
            ErrorMessages = GetErrorMessages();
            // ErrorMessage stays empty when nothing fails; otherwise it is the first error, in
            // GetErrorMessages order.
            if (ErrorMessages != null && ErrorMessages.Count > 0) ErrorMessage = ErrorMessages.First();

            // These two results come from the interface type, reached through a cast, and are
            // computed after all wall lists and flags are filled.
            IsGeometryValid = ((IConcreteSectionChecker)this).GetIsGeometryValid();
            CriticalErrorMessages = ((IConcreteSectionChecker)this).GetAllInvalidErrorMessages();
            if (CriticalErrorMessages != null && CriticalErrorMessages.Count > 0) CriticalErrorMessage = CriticalErrorMessages.First();

            OKMessages = GetOKMessages();
            // AllMessages is set last, after every message list and flag above has been assigned.
            AllMessages = ((IConcreteSectionChecker)this).GetAllMessages();


        }

        public string ErrorMessage { get; } = "";
        public string CriticalErrorMessage { get; } = "";
        public List<BeamSection> BeamSections { get; }
        public DesignCode DesignCode { get; }
        public double GammaS { get; }
        public double GammaC { get; }
        public List<Section9_5_2_LongitudinalReinforcement> MinimumLongitudinalReinforcement { get; }
        public List<Section9_5_3_ShearReinforcement> MinimumShearReinforcement { get; }
        public List<Section9_6_2_VerticalLongitudinalReinforcement> VerticalLongitudinalReinforcement { get; }
        public List<Section9_6_4_TransverseReinforcement> TransverseReinforcement { get; }
        public List<Section8_2> SpacingOfBarsChecks { get; }
        public bool IsNormalReinforced { get; }
        public List<string> ErrorMessages { get; }
        public bool IsGeometryValid { get; }
        public List<string> CriticalErrorMessages { get; }
        public List<string> OKMessages { get; }
        public string AllMessages { get; }


        #region PrivateFunctions

        /// <summary>
        /// Builds one 9.6.2 result per section, in BeamSections order; each call gets the whole
        /// BeamSection, forces included.
        /// </summary>
        private List<Section9_6_2_VerticalLongitudinalReinforcement> GetVerticalLongitudinalReinforcement()
        {
            List<Section9_6_2_VerticalLongitudinalReinforcement> verticalLongitudinalReinforcements = new List<Section9_6_2_VerticalLongitudinalReinforcement>();

            foreach (var beamSection in BeamSections)
            {
                verticalLongitudinalReinforcements.Add(DesignCode.GetMinimumVerticalLongitudinalReinforcement_Wall(beamSection));
            }

            return verticalLongitudinalReinforcements;
        }

        /// <summary>
        /// Unlike the other checks, each 9.6.4 result is built directly from the BeamSection with
        /// new rather than requested from DesignCode.
        /// </summary>
        private List<Section9_6_4_TransverseReinforcement> GetTransversReinforcement()
        {
            var reinforcements = new List<Section9_6_4_TransverseReinforcement>();

            foreach (var beamSection in BeamSections)
            {
                reinforcements.Add(new Section9_6_4_TransverseReinforcement(beamSection));
            }

            return reinforcements;
        }


        /// <summary>
        /// Walls use the same column 9.5.2 method as columns, with GammaS passed through, one
        /// result per section.
        /// </summary>
        private List<Section9_5_2_LongitudinalReinforcement> GetMinimumLongitudinalReinforcement()
        {
            List<Section9_5_2_LongitudinalReinforcement> list = new List<Section9_5_2_LongitudinalReinforcement>();
            foreach (var item in BeamSections)
            {
                list.Add(DesignCode.GetMinimumLongitudinalReinforcement_Columns(item,this.GammaS));
            }

            return list;

        }

        /// <summary>
        /// Receives only each section's ConcreteSection, not the whole BeamSection with its
        /// sectional forces.
        /// </summary>
        private List<Section9_5_3_ShearReinforcement> GetMinimumShearReinforcement()
        {
            List<Section9_5_3_ShearReinforcement> list = new List<Section9_5_3_ShearReinforcement>();
            foreach (var item in BeamSections)
            {
                list.Add(DesignCode.GetSection9_5_3_ShearReinforcement(item.ConcreteSection));
            }

            return list;

        }

        /// <summary>
        /// Passes ConcreteSectionType.Wall, so the 8.2 spacing call is made for a wall rather than
        /// a column.
        /// </summary>
        private List<Section8_2> GetSpacingOfBarsChecks()
        {
            List<Section8_2> list = new List<Section8_2>();
            foreach (var item in BeamSections)
            {
                list.Add(DesignCode.GetSection8_2(item.ConcreteSection, ConcreteSectionType.Wall));
            }

            return list;

        }

        /// <summary>
        /// Returns false as soon as any 9.5.2 result or any 9.6.2 result is not normally
        /// reinforced; the 9.5.2 list is checked first. Empty lists give true.
        /// </summary>
        private bool GetNormalReinforced()
        {
            var temp = this.MinimumLongitudinalReinforcement.Find(item => item.IsNormalReinforced == false);
            if (temp != null) return false;
            var item = VerticalLongitudinalReinforcement.Find(item => !item.IsNormalReinforced);
            if (item != null) return false;
            return true;

        }



        /// <summary>
        /// Each check adds at most one message, taken from the first failing section. The order is
        /// longitudinal minimum, maximum, bar size, shear spacing, shear bar size, 8.2 spacing,
        /// 9.6.2 spacing and 9.6.4 links, and the first message present becomes ErrorMessage.
        /// </summary>
        private List<string> GetErrorMessages()
        {
            List<string> errorMessageList = new List<string>();

            var temp1 = this.MinimumLongitudinalReinforcement.Find(item => item.IsBelowMinimumReinforcement == true);
            if (temp1 != null) errorMessageList.Add($"Not OK - Concrete section is not minimum reinforced - A_{{sl}} = {(temp1.Asl * 1000 * 1000).ToString("N0")}mm² < A_{{sl,min}} = {(temp1.As_Min * 1000 * 1000).ToString("N0")}mm²");

            var temp2 = this.MinimumLongitudinalReinforcement.Find(item => item.IsAboveMaximumReinforcement == true);
            if (temp2 != null) errorMessageList.Add($"Not OK - Concrete section is over reinforced - A_{{sl}} = {(temp2.Asl * 1000 * 1000).ToString("N0")}mm² > A_{{sl,max}} = {(temp2.As_Max * 1000 * 1000).ToString("N0")}mm²");

            var temp3 = this.MinimumLongitudinalReinforcement.Find(item => item.IsLongitudinalReinforcementAcceptableSize == false);
            if (temp3 != null) errorMessageList.Add("Not OK - Longitudinal reinforcement rebar size is too small acc EN1992-1-1 9.5.2 (1)");


            var temp4 = this.MinimumShearReinforcement.Find(item => item.IsAboveMaximumSpacing == true);
            if (temp4 != null) errorMessageList.Add($"Not OK - Shear reinforcement spacing is too large - S = {(temp4.S * 1000).ToString("N0")}mm > S_{{cl,tmax}} = {(temp4.s_cl_tMax * 1000).ToString("N0")}mm");

            var temp5 = this.MinimumShearReinforcement.Find(item => item.IsShearReinforcementAcceptableSize == false);
            if (temp5 != null) errorMessageList.Add("Not OK - Shear reinforcement rebar size is too small acc EN1992-1-1 9.5.3 (2)");


            var temp6 = this.SpacingOfBarsChecks.Find(item => item.IsBelowHorizontalSpacing == true || item.IsBelowVerticalSpacing == true);
            if (temp6 != null) errorMessageList.Add("Not OK - Vertical or horizontal spacing of rebars acc. EN1992-1-1 8.2(2)");

            var spacing = VerticalLongitudinalReinforcement.Find(item => item.IsSpacingAboveMaximum);
            if (spacing != null)
            {
                // Spacing values are multiplied by 1e3 to show metres as mm. For example, Spacing
                // 0.35 and SpacingMax 0.3 print as 350mm > 300mm.
                errorMessageList.Add($@"Not OK - Longitudinal reinforcement spacing is too large - S = {(spacing.Spacing * 1e3).ToString("N0")}mm > S_{{max}} = {(spacing.SpacingMax * 1e3).ToString("N0")}mm");
            }

            // Links are reported as missing if either 9.6.4 flag is set for any section; the
            // message does not say which clause triggered it.
            var transversReinforcement = TransverseReinforcement.Find(item => item.TransverseReinforcementShouldBeUsedAcc9_6_4_1 || item.TransverseReinforcementShouldBeUsedAcc9_6_4_2);
            if (transversReinforcement != null)
            {
                errorMessageList.Add($@"Not OK - Transvers reinforcement in the form of links should be provided acc. EN1992-1-1 9.6.4");
            }

            return errorMessageList;
        }

        /// <summary>
        /// Each OK message needs every section to pass, while one failing section is enough for the
        /// matching error. A check can therefore produce neither message, for example when the
        /// shear results hold no relevant entry.
        /// </summary>
        private List<string> GetOKMessages()
        {
            List<string> OKMessagesList = new List<string>();


            var temp1 = this.MinimumLongitudinalReinforcement.TrueForAll(item => item.IsBelowMinimumReinforcement == false);
            if (temp1 == true) OKMessagesList.Add($"OK - Concrete section is minimum longitudinal reinforced - A_{{s,min}} < A_{{sl}}");

            var temp2 = this.MinimumLongitudinalReinforcement.TrueForAll(item => item.IsAboveMaximumReinforcement == false);
            if (temp2 == true) OKMessagesList.Add($"OK - Concrete section longitudinal reinforcement is below maximum - A_{{sl}} < A_{{sl,max}}");


            // The first shear result marked IsCheckRelevant supplies the numbers shown. If none is
            // relevant, both shear messages are skipped.
            var temp40 = this.MinimumShearReinforcement.Where(item => item.IsCheckRelevant == true).FirstOrDefault();
            var temp4 = this.MinimumShearReinforcement.TrueForAll(item => item.IsAboveMaximumSpacing == false);
            if (temp4 == true && temp40 != null) OKMessagesList.Add($"OK - Shear reinforcement spacing - S = {(temp40.S * 1000).ToString("N0")}mm < S_{{cl,tmax}} = {(temp40.s_cl_tMax * 1000).ToString("N0")}mm");

            // The Note is added only when every section reports IsAboveMaximumEdgeSpacing true.
            var temp5 = this.MinimumShearReinforcement.TrueForAll(item => item.IsAboveMaximumEdgeSpacing == true);
            if (temp5 == true && temp40 != null) OKMessagesList.Add($"Note - Shear reinforcement spacing should fulfill - S = {(temp40.S * 1000).ToString("N0")}mm < 0.6 * S_{{cl,tmax}} = {(temp40.s_cl_tMaxAtEdge * 1000).ToString("N0")}mm acc. EN1992-1-1 9.5.3(4) in a distance of {(temp40.DistanceFor_s_cl_tMaxAtEdge * 1000).ToString("N0")}mm from column edges.");



            var temp6 = this.SpacingOfBarsChecks.TrueForAll(item => item.IsBelowHorizontalSpacing == false && item.IsBelowVerticalSpacing == false);
            if (SpacingOfBarsChecks != null && SpacingOfBarsChecks.Count > 0 && temp6 == true) OKMessagesList.Add("OK - Vertical or horizontal spacing of rebars acc. EN1992-1-1 8.2(2)");




            // TrueForAll is true on an empty list, so with no sections this message is still
            // added.
            var spacing = VerticalLongitudinalReinforcement.TrueForAll(item => !item.IsSpacingAboveMaximum);
            if (spacing)
            {
                OKMessagesList.Add(@"OK - Longitudinal reinforcement spacing is below maximum - S < S_{max}");
            }

            // The links OK message also requires IsShearReinforced false on each section. A
            // section that already has shear reinforcement and sets neither 9.6.4 flag therefore
            // gets neither this message nor the links error.
            var transversReinforcement = TransverseReinforcement.TrueForAll(item => item.TransverseReinforcementShouldBeUsedAcc9_6_4_1 == false
                                                                                 && item.TransverseReinforcementShouldBeUsedAcc9_6_4_2 == false
                                                                                 && item.ConcreteSection.IsShearReinforced() == false);
            if (transversReinforcement)
            {
                OKMessagesList.Add($@"OK - Transvers reinforcement need not be provided acc. EN1992-1-1 9.6.4");
            }

            return OKMessagesList;
        }



        #endregion

    }
}
