/*
 * Runs the EN 1992-1-1 detailing checks for a set of beam sections and turns their outcomes into
 * user-facing message lists. Create merges the input groups into one list and prepares the
 * sectional forces. It then hands that list to the private constructor, which fills every result
 * in a fixed order: first the minimum longitudinal, minimum shear, torsion and bar-spacing checks,
 * then the flags and messages that read them. Each error message quotes only the first section
 * that fails a check, while each OK message needs all sections to pass. Every property is
 * read-only, so the outcome is fixed once the object is built.
 */
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_2_SpacingOfBars;
using GarveZa;

namespace BelveZa.Concrete.Library.Services.ConcreteSectionChecker 
{
    public class ConcreteSectionCheckerBeam : IConcreteSectionChecker
    {
        /// <summary>
        /// Sections from all groups are merged into one flat list, so group boundaries are not
        /// kept. SetMEdValueTypes runs over all of their sectional forces before construction, and
        /// the longitudinal check later passes each section's MyEdValueType on to the design code.
        /// </summary>
        public static ConcreteSectionCheckerBeam Create(IEnumerable<IEnumerable<BeamSection>> beamSectionsList, DesignCode designCode, double GammaS, double GammaC)
        {
            var sections = beamSectionsList.SelectMany(item => item).ToList();
            sections.Select(item => item.SectionalForce).SetMEdValueTypes();
            return new ConcreteSectionCheckerBeam(sections, designCode, GammaS, GammaC);
        }

        /// <summary>
        /// Wraps the single sequence as one group, so it goes through the same flattening and force
        /// preparation as the grouped overload.
        /// </summary>
        public static ConcreteSectionCheckerBeam Create(IEnumerable<BeamSection> beamSections, DesignCode designCode, double GammaS, double GammaC)
        {
            return ConcreteSectionCheckerBeam.Create(new List<List<BeamSection>>() { beamSections.ToList() }, designCode, GammaS, GammaC);
        }

        /// <summary>
        /// Stays empty unless at least one error message exists, in which case it holds the first
        /// one.
        /// </summary>
        public string ErrorMessage { get; } = "";

        /// <summary>
        /// Stays empty unless at least one critical message exists, in which case it holds the
        /// first one.
        /// </summary>
        public string CriticalErrorMessage { get; } = "";

        /// <summary>
        /// The order of steps matters. GetNormalReinforced and GetErrorMessages read the four check
        /// lists, so those lists must be assigned first. GetOKMessages reads the same lists.
        /// AllMessages is built last, after every other message property is set.
        /// </summary>
        private ConcreteSectionCheckerBeam(List<BeamSection> beamSections, DesignCode designCode, double GammaS, double GammaC)
        {
            BeamSections = beamSections;
            DesignCode = designCode;
            this.GammaS = GammaS;
            this.GammaC = GammaC;

            MinimumLongitudinalReinforcement = GetMinimumLongitudinalReinforcement();
            MinimumShearReinforcement = GetMinimumShearReinforcement();
            TorsionReinforcementsRequirements = GetTorsionReinforcementsRequirements();
            SpacingOfBarsChecks = GetSpacingOfBarsChecks();
                       
            IsNormalReinforced = GetNormalReinforced();
            ErrorMessages = GetErrorMessages();

            if (ErrorMessages != null && ErrorMessages.Count > 0)
            {
                ErrorMessage = ErrorMessages.First();
            }
                        
            // The geometry flag and the critical messages are obtained through the interface type,
            // once the detailing messages already exist.
            IsGeometryValid = ((IConcreteSectionChecker)this).GetIsGeometryValid(); 
            CriticalErrorMessages = ((IConcreteSectionChecker)this).GetAllInvalidErrorMessages(); 

            if (CriticalErrorMessages != null && CriticalErrorMessages.Count > 0)
            {
                CriticalErrorMessage = CriticalErrorMessages.First();
            }            

            OKMessages = GetOKMessages();     
            AllMessages = ((IConcreteSectionChecker)this).GetAllMessages(); 
        }


        public List<BeamSection> BeamSections { get; }
        public DesignCode DesignCode { get; }
        public double GammaS { get; }
        public double GammaC { get; }
        public List<Section9_2_1_LongitudinalReinforcement> MinimumLongitudinalReinforcement { get; }
        public List<Section9_2_2_ShearReinforcement> MinimumShearReinforcement { get; }
        public List<Section9_2_3_TorsionReinforcement> TorsionReinforcementsRequirements { get; }
        public List<Section8_2> SpacingOfBarsChecks { get; }
        public bool IsNormalReinforced { get; }


        public List<string> ErrorMessages { get; }
        public bool IsGeometryValid { get; }
        public List<string> CriticalErrorMessages { get; }
        public List<string> OKMessages { get; }
        public string AllMessages {get;}

        /// <summary>
        /// Only sections with a non-zero torsional moment MxEd get a torsion check. This list can
        /// therefore be shorter than BeamSections or empty, and its indices do not line up with the
        /// other check lists.
        /// </summary>
        List<Section9_2_3_TorsionReinforcement> GetTorsionReinforcementsRequirements()
        {
            var torsionSections = new List<Section9_2_3_TorsionReinforcement>();
            foreach (var item in BeamSections.Where(item => item.SectionalForce.MxEd != 0))
            {   
                torsionSections.Add(new Section9_2_3_TorsionReinforcement(item.ConcreteSection));
            }

            return torsionSections;
        }

        /// <summary>
        /// Produces one result per section in BeamSections order; the design code receives the
        /// section, its MyEd value type and both partial factors.
        /// </summary>
        List<Section9_2_1_LongitudinalReinforcement> GetMinimumLongitudinalReinforcement()
        {
            var result = new List<Section9_2_1_LongitudinalReinforcement>();
            foreach (var item in BeamSections)
            {
                result.Add(DesignCode.GetMinimumLongitudinalReinforcement_Beams(item, item.SectionalForce.MyEdValueType, this.GammaS, this.GammaC));
            }
            return result;
        }

        /// <summary>
        /// Produces one shear result per section in the same order; unlike the longitudinal check,
        /// no partial factors are passed.
        /// </summary>
        List<Section9_2_2_ShearReinforcement> GetMinimumShearReinforcement()
        { 
            var shearReinforcements = new List<Section9_2_2_ShearReinforcement>();
            
            foreach (var item in BeamSections)
            {
                shearReinforcements.Add(DesignCode.GetMinimumShearReinforcement(item));
            }
            
            return shearReinforcements;
        }

        /// <summary>
        /// Bar spacing is checked on the concrete section alone, and always as a beam type.
        /// </summary>
        List<Section8_2> GetSpacingOfBarsChecks()
        {
            var result = new List<Section8_2>();
            foreach (var item in BeamSections)
            {
                result.Add(this.DesignCode.GetSection8_2(item.ConcreteSection, ConcreteSectionType.Beam));                
            }
            return result;
        }

        /// <summary>
        /// Returns false as soon as any section fails normal reinforcement in either the
        /// longitudinal or the shear check; torsion and spacing results do not affect it. With no
        /// sections, both searches find nothing, so it returns true.
        /// </summary>
        bool GetNormalReinforced()
        {
            var notNormalReinforcedLong = this.MinimumLongitudinalReinforcement.Find(item => !item.IsNormalReinforced);
            var notNormalReinforcedShear = this.MinimumShearReinforcement.Find(item => !item.IsNormalReinforced);
            if (notNormalReinforcedLong != null || notNormalReinforcedShear != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds at most one message per kind of check, in a fixed order. Each message quotes the
        /// values of the first failing section found by Find, and later failing sections of the
        /// same kind are not listed. Areas are stored in m² and multiplied by 1e6, so Asl =
        /// 0.000452 m² prints as 452mm². Moments in Nm are divided by 1e3, so 125000 Nm prints as
        /// 125kNm. Lengths in m are multiplied by 1e3, so 0.3 m prints as 300mm.
        /// </summary>
        List<string> GetErrorMessages()
        {
            var errorMessage = new List<string>();

            var itemBelowMinimum = this.MinimumLongitudinalReinforcement.Find(item => item.IsBelowMinimumReinforcement);
            if (itemBelowMinimum != null)
            {
                //1mm²=e-6m²
                errorMessage.Add($@"Not OK - Concrete section is not minimum reinforced - A_{{sl}} = {(itemBelowMinimum.Asl * 1e6).ToString("N0")}mm² < A_{{sl,min}} = {(itemBelowMinimum.As_Min * 1e6).ToString("N0")}mm²");

            }
            // A section is reported here when its characteristic bending capacity MRk does not
            // reach the characteristic cracking moment.
            var itemBelowCrackingMomentCapacity = this.MinimumLongitudinalReinforcement.Find(item => item.IsMRdBelowCrackingMoment);

            if (itemBelowCrackingMomentCapacity != null)
            {
                //1kNm = e3Nm

                errorMessage.Add($@"Not OK - Concrete section bending capacity is below cracking moment - M_{{Rk}} = {(itemBelowCrackingMomentCapacity.MRk / 1e3).ToString("N0")}kNm < M_{{cr,characteristic}} = {(itemBelowCrackingMomentCapacity.McrCharacteristic / 1e3).ToString("N0")}kNm");

            }

            var itemAboveMaximum = this.MinimumLongitudinalReinforcement.Find(item => item.IsAboveMaximumReinforcement);
            if (itemAboveMaximum != null)
            {
                //1mm²=e-6m²
                errorMessage.Add($@"Not OK - Concrete section is over reinforced - A_{{sl}} = {(itemAboveMaximum.Asl * 1e6).ToString("N0")}mm² > A_{{sl,max}} = {(itemAboveMaximum.As_Max * 1e6).ToString("N0")}mm²");
            }
            // ρ_w is a dimensionless ratio, so it is printed with four decimals and no unit
            // conversion.
            var item1 = this.MinimumShearReinforcement.Find(item => item.IsBelowMinimumReinforcement);
            if (item1 != null)
            {
                errorMessage.Add(@"Not OK - Concrete section is not minimum reinforced - ρ_{w} = " + item1.rho_w.ToString("N4") + " < ρ_{w,min} = " + item1.rho_w_Min.ToString("N4"));
            }
            var item2 = this.MinimumShearReinforcement.Find(item => item.IsAboveMaximumSpacing);
            if (item2 != null)
            {
                //1m=1000mm
                errorMessage.Add($@"Not OK - Shear reinforcement spacing is too large - S = {(item2.S * 1e3).ToString("N0")}mm > S_{{l,max}} = {(item2.s_l_Max * 1e3).ToString("N0")}mm");
            }
            var Item3 = this.MinimumShearReinforcement.Find(item => item.IsAboveMaximumTransverseSpacing);
            if (Item3 != null)
            {
                //1m=1000mm
                errorMessage.Add($@"Not OK - Shear reinforcement transverse spacing of the legs is too large - {(Item3.DistanceBetweenLegs * 1e3).ToString("N0")}mm > S_{{t,max}} = {(Item3.s_t_Max * 1e3).ToString("N0")}mm acc. EN1992-1-1 9.2.2(8)");
            }
            // Torsion messages can only come from sections with non-zero MxEd, since only those
            // have torsion results.
            var Item4 = this.TorsionReinforcementsRequirements.Find(item => !item.IsReinforcementInCorners);
            if (Item4 != null)
            {
                errorMessage.Add($@"Not OK - Torsion reinforcement is recommended in all corners of torsion hoops acc. EN1992-1-1 9.2.3(4)");
            }
            var Item5 = this.TorsionReinforcementsRequirements.Find(item => item.IsAboveMaximumShearSpacing);
            if (Item5 != null)
            {
                //1m=1000mm
                errorMessage.Add($@"Not OK - Torsion reinforcement spacing is too large - S = {(Item5.S * 1e3).ToString("N0")}mm > S_{{max}} = {(Item5.Smax * 1e3).ToString("N0")}mm acc. EN1992-1-1 9.2.3(3)");
            }
            var Item6 = TorsionReinforcementsRequirements.Find(item => item.IsAboveMaximumDistance);
            if (Item6 != null)
            {
                //1m=1000mm
                errorMessage.Add($@"Not OK - Torsion longitudinal reinforcement is placed too far apart - Recommended max = {(Item6.MaximumDistance * 1e3).ToString("N0")}mm acc. EN1992-1-1 9.2.3(4)");
            }
            // One combined message covers both directions and every section; it does not say which
            // spacing failed or where.
            var Item7 = SpacingOfBarsChecks.Find(item => item.IsBelowHorizontalSpacing || item.IsBelowVerticalSpacing);
            if (Item7 != null)
            {
                errorMessage.Add($@"Not OK - Vertical or horizontal spacing of rebars acc. EN1992-1-1 8.2(2)");
            }
            return errorMessage;
        }

        /// <summary>
        /// Each OK message needs every section to pass its check, which is tested with TrueForAll.
        /// TrueForAll is true on an empty list, so with no sections the minimum and maximum
        /// longitudinal OK messages still appear. The messages that quote values or test Count do
        /// not appear in that case.
        /// </summary>
        List<string> GetOKMessages()
        {
            var okMessage = new List<string>();
            var itemBelowMinimum = this.MinimumLongitudinalReinforcement.TrueForAll(item => !item.IsBelowMinimumReinforcement);
            if (itemBelowMinimum) okMessage.Add($@"OK - Concrete section is minimum longitudinal reinforced - A_{{s,min}} < A_{{sl}}");

            // The OK message appears only when every section exceeds the cracking moment. The
            // values shown belong to the first section.
            var itemBelowCrackingMomentCapacity = this.MinimumLongitudinalReinforcement.TrueForAll(item => !item.IsMRdBelowCrackingMoment) ? this.MinimumLongitudinalReinforcement.FirstOrDefault() : null;
            if (itemBelowCrackingMomentCapacity != null) okMessage.Add($@"OK - Concrete section bending capacity exceed cracking moment - M_{{Rk}} = {(itemBelowCrackingMomentCapacity.MRk / 1e3).ToString("N0")}kNm > M_{{cr,characteristic}} = {(itemBelowCrackingMomentCapacity.McrCharacteristic / 1e3).ToString("N0")}kNm");

            var itemAboveMaximum = this.MinimumLongitudinalReinforcement.TrueForAll(item => !item.IsAboveMaximumReinforcement);
            if (itemAboveMaximum) okMessage.Add($@"OK - Concrete section longitudinal reinforcement is below maximum - A_{{sl}} < A_{{sl,max}}");

            // This MinimumShearReinforcement is a special case, since it does not always need to be the first item.
            var minimumShearReinforcement = this.MinimumShearReinforcement.Where(item => item.IsCheckRelevant).FirstOrDefault(); 
            
            // The shear OK messages are skipped when no section has IsCheckRelevant set, even if
            // all sections pass. Their pass test covers every section, relevant or not, but their
            // quoted values come from the first relevant section. The minimum shear message tests
            // IsNormalReinforced rather than IsBelowMinimumReinforcement.
            var itemBelowMinimum2 = this.MinimumShearReinforcement.TrueForAll(item => item.IsNormalReinforced);
            if (itemBelowMinimum2 && minimumShearReinforcement != null) okMessage.Add($@"OK - Concrete section is minimum shear reinforced - ρ_{{w,min}} < ρ_{{w}}");

            var itemBelowMinimum3 = this.MinimumShearReinforcement.TrueForAll(item => !item.IsAboveMaximumSpacing);
            if (itemBelowMinimum3 && minimumShearReinforcement!= null) okMessage.Add($@"OK - Shear reinforcement spacing - S = {(minimumShearReinforcement.S * 1e3).ToString("N0")}mm < S_{{l,max}} = {(minimumShearReinforcement.s_l_Max * 1e3).ToString("N0")}mm");

            var itemBelowMinimum5 = this.MinimumShearReinforcement.TrueForAll(item => !item.IsAboveMaximumTransverseSpacing);
            if (itemBelowMinimum5 && minimumShearReinforcement!= null) okMessage.Add($@"OK - Shear reinforcement transverse spacing of the legs - {(minimumShearReinforcement.DistanceBetweenLegs * 1e3).ToString("N0")}mm < S_{{t,max}} = {(minimumShearReinforcement.s_t_Max * 1e3).ToString("N0")}mm");
            
            // Torsion OK messages appear only when at least one section carries torsion and all
            // torsion results pass.
            var itemTorsionCorners = this.TorsionReinforcementsRequirements.TrueForAll(item => item.IsReinforcementInCorners);
            if (TorsionReinforcementsRequirements != null && TorsionReinforcementsRequirements.Count > 0 && itemTorsionCorners) okMessage.Add($@"OK - Torsion reinforcement in all corners of torsion hoops acc. EN1992-1-1 9.2.3(4)");

            var itemTorsionMaxSpacing = this.TorsionReinforcementsRequirements.TrueForAll(item => !item.IsAboveMaximumShearSpacing);
            if (TorsionReinforcementsRequirements != null && TorsionReinforcementsRequirements.Count > 0 && itemTorsionMaxSpacing) okMessage.Add($@"OK - Torsion reinforcement spacing - S < S_{{max}} acc. EN1992-1-1 9.2.3(3)");

            var itemTorsionMaxDistance = this.TorsionReinforcementsRequirements.TrueForAll(item => !item.IsAboveMaximumDistance);
            if (TorsionReinforcementsRequirements != null && TorsionReinforcementsRequirements.Count > 0 && itemTorsionMaxDistance) okMessage.Add($@"OK - Torsion longitudinal reinforcement is placed within the recommended maximum distance acc. EN1992-1-1 9.2.3(4)");

            // Passes only if no section is flagged below the horizontal or vertical minimum
            // spacing.
            var section8_2_OK = this.SpacingOfBarsChecks.TrueForAll(item => !item.IsBelowHorizontalSpacing && !item.IsBelowVerticalSpacing);
            if (SpacingOfBarsChecks != null && SpacingOfBarsChecks.Count > 0 && section8_2_OK) okMessage.Add($@"OK - Vertical or horizontal spacing of rebars acc. EN1992-1-1 8.2(2)");

            return okMessage;
        }
    }
}
