/*
 * Builds the reduced cross-section used in a fire check: the damaged-zone depths are removed from
 * the concrete outline and cover, and each reinforcement's yield strength and elastic modulus are
 * scaled by temperature-dependent ratios. The public entry point switches on the section's runtime
 * type (rectangular, circular or T-shape) and caches the resulting fire section, which
 * GetBeamSectionFire places into a clone of the beam. Temperatures come from the AnnexA instance,
 * the steel ratios from Section3_2_3, and the damaged-zone depths from the damaged-zones
 * calculator. That calculator is cast to the concrete class matching each shape.
 */
namespace BelveZa.Concrete.Library.EN1992_1_2.Helpers;

using MathNet.Numerics;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_3_ReinforcingSteel;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.ConcreteSections.Fire;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System;
using System.Collections.Generic;
using System.Linq;

public class ReducedConcreteSectionHelpers
{
    /// <summary>
    /// Cache filled on the first GetReducedConcreteSection call; every later call returns this same
    /// instance.
    /// </summary>
    IConcreteSectionFire _concreteSectionFire = null;

    /// <summary>
    /// When no table is passed, a fresh default Table3_1_ConcreteFireParameters is created, so
    /// every produced fire section always receives one.
    /// </summary>
    public ReducedConcreteSectionHelpers(AnnexA annexA, IDamagedZonesCalculator damagedZonesCalculator, Section3_2_3 section3_2_3, IConcreteSection concreteSection, Table3_1_ConcreteFireParameters concreteFireParameters = null)
    {
        ConcreteFireParameters = concreteFireParameters ?? new Table3_1_ConcreteFireParameters();

        AnnexA = annexA;
        DamagedZonesCalculator = damagedZonesCalculator;
        Section3_2_3 = section3_2_3;
        ConcreteSection = concreteSection;
    }

    public AnnexA AnnexA { get; }
    public IDamagedZonesCalculator DamagedZonesCalculator { get; }
    public Section3_2_3 Section3_2_3 { get; }
    public Table3_1_ConcreteFireParameters ConcreteFireParameters { get; }
    public IConcreteSection ConcreteSection { get; }


    /// <summary>
    /// Clones the given beam and swaps in the reduced concrete section; the reduced section comes
    /// from this helper's ConcreteSection, not from the beam argument.
    /// </summary>
    public BeamSection GetBeamSectionFire(BeamSection beamSection)
    {
        var reducedConcreteSection = GetReducedConcreteSection();
        BeamSection retVal = beamSection.Clone();
        retVal.SetConcreteSection(reducedConcreteSection);
        return retVal;
    }
    /// <summary>
    /// Only rectangular, circular and T-shaped sections are handled; any other runtime type throws,
    /// naming the type.
    /// </summary>
    public IConcreteSectionFire GetReducedConcreteSection()
    {
        if (_concreteSectionFire == null)
        {
            switch (ConcreteSection)
            {
                case RectangularConcreteSection concreteSection:
                    _concreteSectionFire = GetReducedConcreteSection(concreteSection);
                    break;

                case CircularConcreteSection concreteSection:
                    _concreteSectionFire = GetReducedConcreteSection(concreteSection);
                    break;

                case TShapeConcreteSection concreteSection:
                    _concreteSectionFire = GetReducedConcreteSection(concreteSection);
                    break;

                default:
                    throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
            }
        }

        return _concreteSectionFire;
    }

    RectangularConcreteSectionFire GetReducedConcreteSection(RectangularConcreteSection concreteSection)
    {
        // The rectangular path reads the four side depths azTop, azBottom, azLeft and azRight,
        // which are members of the concrete DamagedZonesCalculator class.
        var damagedZonesCalc = (DamagedZonesCalculator as DamagedZonesCalculator);
        var b = concreteSection.Height - damagedZonesCalc.azTop - damagedZonesCalc.azBottom;
        var h = concreteSection.Width - damagedZonesCalc.azLeft - damagedZonesCalc.azRight;
        var cover = concreteSection.ConcreteCover;
        // Top and bottom cover lose their own damaged depth; the side cover is reduced by the
        // larger of the left and right depths.
        var concreteCover = new ConcreteCoverModel(cover.Top - damagedZonesCalc.azTop, cover.Bottom - damagedZonesCalc.azBottom, cover.Sides - Math.Max(damagedZonesCalc.azLeft, damagedZonesCalc.azRight));
        var concreteMaterial = concreteSection.Material.Clone();

        var shearReinforcements = concreteSection?.ShearReinforcements?.Clone();
        if (shearReinforcements != null && shearReinforcements.Any())
        {
            foreach (var item in shearReinforcements)
            {
                // All stirrups share the single AnnexA.StirrupTemperature. The base fyk and Es
                // values are multiplied by their ratios on the cloned stirrup set.
                var fsyRatio = Section3_2_3.Get_fsyRatio(AnnexA.StirrupTemperature, item.Material.Type);
                var ERatio = Section3_2_3.Get_ERatio(AnnexA.StirrupTemperature, item.Material.Type);
                item.Material.Update(item.Material.fyk * fsyRatio,
                    item.Material.Es * ERatio);
            }
        }

        List<LongitudinalReinforcement> longitudinalReinfolcements = new List<LongitudinalReinforcement>();
        foreach (var item in concreteSection.LongitudinalReinforcements)
        {
            // find temperature for rebar
            var rebarTemp = AnnexA.RebarTemperatures.Find(item2 => item2.reinforcement == item);
            // The temperature is looked up with the bar taken from the original section, before it
            // is cloned.
            var fsyRatio = Section3_2_3.Get_fsyRatio(rebarTemp.temperature, item.Material.Type);
            var ERatio = Section3_2_3.Get_ERatio(rebarTemp.temperature, item.Material.Type);
            var confinedReinforcementForCompressionMethod = GetConfinedReinforcementForCompressionMethod(item.UseInCompression);
            var longitudinalReinfolcement = item.Clone(confinedReinforcementForCompressionMethod);

            // Converts the bar's depth from the original top face into an offset from the reduced
            // section's mid-height. For example, with b = 300, dn = 50 and azTop = 20: ddn = 30
            // and eddn = 150 - 30 = 120. The horizontal offset is measured from the right face in
            // the same way.
            var dn = concreteSection.GetdRebarFromTop(item);
            var ddn = dn - damagedZonesCalc.azTop;
            var eddn = b / 2 - ddn;
            var Rn = concreteSection.GetdRebarFromRight(item);
            var RRn = Rn - damagedZonesCalc.azRight;
            var eRRn = h / 2 - RRn;
            longitudinalReinfolcement.Update(eRRn, eddn);

            // Scaled values are computed from the original bar's material and written into the
            // clone's material.
            longitudinalReinfolcement.Material.Update(
                item.Material.fyk * fsyRatio,
                item.Material.Es * ERatio);

            longitudinalReinfolcements.Add(longitudinalReinfolcement);
        }

        var T = AnnexA.GetTemperatureAtPoint(0, 0);
        // The shift of the reduced section's centre is half the difference of the opposite damaged
        // depths. For example, azRight = 30 and azLeft = 10 give eSXfi = 10. The Y shift is
        // negated, and both are rounded to 8 decimals.
        var eSXfi = Math.Round(0.5 * (damagedZonesCalc.azRight - damagedZonesCalc.azLeft), 8);
        var eSYfi = -Math.Round(0.5 * (damagedZonesCalc.azTop - damagedZonesCalc.azBottom), 8);

        var retVal = new RectangularConcreteSectionFire(b, h, concreteMaterial, longitudinalReinfolcements, shearReinforcements,
            T, eSXfi, eSYfi, concreteCover, concreteSection.SpacingOfStirrups, ConcreteFireParameters);
        // The edge set is copied across after construction, because the constructor does not take
        // it.
        retVal.EdgeSet = concreteSection.EdgeSet;
        return retVal;
    }

    CircularConcreteSectionFire GetReducedConcreteSection(CircularConcreteSection concreteSection)
    {
        var damagedZonesCalc = (DamagedZonesCalculator as DamagedZonesCalculator);
        // A circle is reduced uniformly: the diameter loses twice the largest of the four side
        // depths, and the cover loses that depth once.
        var azMax = new List<double> { damagedZonesCalc.azLeft, damagedZonesCalc.azTop, damagedZonesCalc.azRight, damagedZonesCalc.azBottom }.Max();
        var Diameter = concreteSection.Diameter - 2 * azMax;
        var ConcreteCover = concreteSection.ConcreteCover - azMax;
        var concreteMaterial = concreteSection.Material.Clone();

        var shearReinforcement = concreteSection?.ShearReinforcement?.Clone();
        if (shearReinforcement != null)
        {
            var fsyRatio = Section3_2_3.Get_fsyRatio(AnnexA.StirrupTemperature, shearReinforcement.Material.Type);
            var ERatio = Section3_2_3.Get_ERatio(AnnexA.StirrupTemperature, shearReinforcement.Material.Type);
            shearReinforcement.Material.Update(
                shearReinforcement.Material.fyk * fsyRatio,
                shearReinforcement.Material.Es * ERatio);
        }

        List<LongitudinalReinforcement> longitudinalReinfolcements = new List<LongitudinalReinforcement>();
        foreach (var item in concreteSection.LongitudinalReinforcements)
        {
            // find temperature for rebar
            var rebarTemp = AnnexA.RebarTemperatures.Find(item2 => item2.reinforcement == item);
            var fsyRatio = Section3_2_3.Get_fsyRatio(rebarTemp.temperature, item.Material.Type);
            var ERatio = Section3_2_3.Get_ERatio(rebarTemp.temperature, item.Material.Type);
            var confinedReinforcementForCompressionMethod = GetConfinedReinforcementForCompressionMethod(item.UseInCompression);
            var longitudinalReinfolcement = item.Clone(confinedReinforcementForCompressionMethod);
            longitudinalReinfolcement.Material.Update(
                item.Material.fyk * fsyRatio,
                item.Material.Es * ERatio);

            longitudinalReinfolcements.Add(longitudinalReinfolcement);
        }

        // With a uniform reduction the centre does not move, so both eccentricities are 0 and the
        // bar positions are not updated here.
        var T = AnnexA.GetTemperatureAtPoint(0, 0);
        var eSXfi = 0;
        var eSYfi = 0;

        return new CircularConcreteSectionFire(Diameter, concreteMaterial, longitudinalReinfolcements, shearReinforcement, T, eSXfi, eSYfi,
            ConcreteCover, concreteSection.SpacingOfStirrups, ConcreteFireParameters);
    }

    TShapeConcreteSectionFire GetReducedConcreteSection(TShapeConcreteSection concreteSection)
    {
        // The T-shape path needs the T-shape calculator, which supplies separate flange and web
        // depths.
        var damagedZonesCalc = DamagedZonesCalculator as DamagedZonesCalculatorTShape;
        // Flange and web widths lose the side depth on both faces. The flange thickness loses its
        // top and bottom depths, and the total height loses the flange-top and web-bottom depths.
        var bw   = concreteSection.WidthFlange - 2 * damagedZonesCalc.azFlangeSides;
        var d    = concreteSection.ThicknessFlange - damagedZonesCalc.azFlangeTop - damagedZonesCalc.azFlangeBottom;
        var bw0  = concreteSection.WidthWeb - 2 * damagedZonesCalc.azWebSides;
        var h    = concreteSection.Height - damagedZonesCalc.azFlangeTop - damagedZonesCalc.azWebBottom;
        var azMax = new List<double> 
        { 
            damagedZonesCalc.azFlangeTop, 
            damagedZonesCalc.azFlangeSides, 
            damagedZonesCalc.azFlangeBottom,
            damagedZonesCalc.azWebSides,
            damagedZonesCalc.azWebBottom 
        }
        .Max();
        // The single cover value is reduced by the largest of the five damaged depths.
        var cMin = concreteSection.ConcreteCover - azMax;
        var concreteMaterial = concreteSection.Material.Clone();

        var shearReinforcements = concreteSection?.ShearReinforcements?.Clone();
        if (shearReinforcements != null && shearReinforcements.Any())
        {
            foreach (var item in shearReinforcements)
            {
                var fsyRatio = Section3_2_3.Get_fsyRatio(AnnexA.StirrupTemperature, item.Material.Type);
                var ERatio = Section3_2_3.Get_ERatio(AnnexA.StirrupTemperature, item.Material.Type);
                item.Material.Update(
                    item.Material.fyk * fsyRatio,
                    item.Material.Es * ERatio);
            }
        }



        List<LongitudinalReinforcement> longitudinalReinfolcements = new List<LongitudinalReinforcement>();
        foreach (var item in concreteSection.LongitudinalReinforcements)
        {
            // find temperature for rebar
            var rebarTemp = AnnexA.RebarTemperatures.Find(item2 => item2.reinforcement == item);
            var fsyRatio = Section3_2_3.Get_fsyRatio(rebarTemp.temperature, item.Material.Type);
            var ERatio = Section3_2_3.Get_ERatio(rebarTemp.temperature, item.Material.Type);
            var confinedReinforcementForCompressionMethod = GetConfinedReinforcementForCompressionMethod(item.UseInCompression);
            var longitudinalReinfolcement = item.Clone(confinedReinforcementForCompressionMethod);

            // Bar offsets are measured against the reduced total height h and reduced flange width
            // bw. The depths removed are the flange top depth and the flange side depth.
            var dn = concreteSection.GetdRebarFromTop(item);
            var ddn = dn - damagedZonesCalc.azFlangeTop;
            var eddn = h / 2 - ddn;
            var Rn = concreteSection.GetdRebarFromRight(item);
            var RRn = Rn - damagedZonesCalc.azFlangeSides;
            var eRRn = bw / 2 - RRn;
            longitudinalReinfolcement.Update(eRRn, eddn);

            longitudinalReinfolcement.Material.Update(
                item.Material.fyk * fsyRatio,
                item.Material.Es * ERatio);

            longitudinalReinfolcements.Add(longitudinalReinfolcement);
        }

        // The section temperature is the maximum of three sampled points: one at the vertical
        // level elY, the origin, and the section centroid.
        var elY = concreteSection.ConcreteBottomLine.Start.z + (concreteSection.Height - concreteSection.ThicknessFlange) / 2;
        var cgc = concreteSection.GetCentroid();
        var T_flange = AnnexA.GetTemperatureAtPoint(0, elY);
        var T_web_top = AnnexA.GetTemperatureAtPoint(0, 0);
        var T_cg = AnnexA.GetTemperatureAtPoint(cgc.y, cgc.z);
        var T = Math.Max(T_flange, Math.Max(T_cg, T_web_top));
        var eSXfi = 0;
        // There is no horizontal shift, because both flange sides and both web sides lose equal
        // depths. The vertical shift uses the flange-top and web-bottom depths, with the same sign
        // and rounding as the rectangular case.
        var eSYfi = -Math.Round(0.5 * (damagedZonesCalc.azFlangeTop - damagedZonesCalc.azWebBottom), 8);

        return new TShapeConcreteSectionFire(bw, d, bw0, h, concreteMaterial, longitudinalReinfolcements, shearReinforcements,
            T, eSXfi, eSYfi, cMin, concreteSection.SpacingOfStirrups, ConcreteFireParameters);
    }

    /// <summary>
    /// Maps the bar's UseInCompression flag onto the enum passed to
    /// LongitudinalReinforcement.Clone.
    /// </summary>
    ConfinedReinforcementForCompressionMethod GetConfinedReinforcementForCompressionMethod(bool useInCompression) => useInCompression ?
        ConfinedReinforcementForCompressionMethod.True : ConfinedReinforcementForCompressionMethod.False;
}
