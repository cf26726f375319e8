/*
 * Turns the library's section, reinforcement, load and concrete material models into the inputs of
 * the bending-moment-capacity calculation. Section shapes become polygons of corner coordinates
 * whose bounding box is centred on the origin. Rebars get a design yield strength. Fire sections
 * carry their eccentricities into the loads. Materials become rectangular-block or parabolic
 * stress-strain relations for normal, creep and fire cases. Every method is static and keeps no
 * shared state, so the methods can be called in any order, and each call builds new objects.
 */
using System;
using System.Collections.Generic;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.Models.Material;
using ConcreteSections = BelveZa.Concrete.Library.Models.ConcreteSections;


namespace BelveZa.Concrete.Library.Services;

public static class BendingMomentCapacityServices
{
    public static ConcreteSection ConvertConcreteSection(ConcreteSections.IConcreteSection concreteSection)
    {
        // The pattern match dispatches to the coordinate overload for the concrete shape type, and
        // any other section type throws.
        ConcreteSection section = concreteSection switch
        {
            ConcreteSections.RectangularConcreteSection rectangularConcreteSection => new ConcreteSection(
                GetCoordinatesForConcreteSection(rectangularConcreteSection)),

            ConcreteSections.CircularConcreteSection circularConcreteSection => new ConcreteSection(
                GetCoordinatesForConcreteSection(circularConcreteSection)),

            ConcreteSections.TShapeConcreteSection tShapeConcreteSection => new ConcreteSection(
                GetCoordinatesForConcreteSection(tShapeConcreteSection)),

            _ => throw new Exception("Section type is not implemented")
        };

        return section;
    }

    /// <summary>
    /// Each input rebar maps to one output object in the same order, and an empty list gives an
    /// empty result. yMax is passed unchanged to every rebar.
    /// </summary>
    public static List<LongitudinalReinforcement> ConvertReinforcement(List<Library.Models.Reinforcement.LongitudinalReinforcement> longitudinalReinforcements, double gammaS, double yMax)
    {
        List<LongitudinalReinforcement> reinforcements = new();
        foreach (var reinforcement in longitudinalReinforcements)
        {
            var coordinate = new Coordinate(reinforcement.yPosition,
                reinforcement.zPosition);
            // The design yield strength is fyk / gammaS, so fyk 500 with gammaS 1.15 gives about
            // 434.8. The rebar position, diameter, Es and compression flag are copied from the
            // input.
            reinforcements.Add(new LongitudinalReinforcement(coordinate,
                reinforcement.Rebar.NominelDiameter,
                reinforcement.Material.Es,
                (reinforcement.Material.fyk / gammaS),
                yMax,
                reinforcement.UseInCompression));
        }

        return reinforcements;
    }

    internal static Loads GetLoads(ConcreteSections.IConcreteSection concreteSection,
        double axialForce, double Mx, double My,
        bool isDefaultLoadAngleMxPositive = true,
        bool disregardEccentricityZ = false,
        bool disregardEccentricityY = false)
    {
        // Only fire sections add eccentricities to the loads. For other sections the two disregard
        // flags have no effect.
        switch (concreteSection)
        {
            case ConcreteSections.Fire.IConcreteSectionFire concreteSectionFire:
                var eY = disregardEccentricityY ? 0 : concreteSectionFire.EccentricityY;
                var eZ = disregardEccentricityZ ? 0 : concreteSectionFire.EccentricityZ;
                // The Loads constructor takes eZ before eY, the reverse of how they are read
                // above.
                return new Loads(axialForce, eZ, eY, Mx, My, isDefaultLoadAngleMxPositive);

            default:
                return new Loads(axialForce, Mx, My, isDefaultLoadAngleMxPositive);
        }
    }


    /// <summary>
    ///EN1992-1-1:2004 3.1.7 (1) Stress Strain Relations for the Design of Cross-Sections for Persistent and Transient Design Situations 
    /// </summary>
    public static RectangularStressBlockStressStrainRelations GetRectangularStressBlockStressStrainRelation(
        ConcreteMaterial concreteMaterial,
        double gammaC,
        bool reduceEtaFcdBy10Percent,
        double alphaCC = 1)
    {
        var fck = concreteMaterial.fck;
        // The design strength is alphaCC·fck/gammaC, so fck 30 with gammaC 1.5 and alphaCC 1 gives
        // 20. Eta and lambda are looked up from fck alone, and gammaC does not affect them.
        var fcd = (alphaCC * fck) / gammaC;
        var eta = IEq_Eta.GetEq_Eta(concreteMaterial.fck).eta;
        var lambda = IEq_Lambda.GetEq_Lambda(concreteMaterial.fck).lambda;
        var epsilon_cu3 = concreteMaterial.Epsilon_cu3;

        RectangularStressBlockStressStrainRelations stressStrainRelations = new(fcd, eta, lambda, epsilon_cu3,
            reduceEtaFcdBy10Percent);
        return stressStrainRelations;
    }

    /// <summary>
    ///EN1992-1-1:2004 3.1.5 (2) Design Stress Strain Relations for Concrete 
    /// </summary>
    public static IStressStrainRelations GetFullParabolaStressStrainRelations(
        ConcreteMaterial concreteMaterial,
        double gammaC,
        double gammaCE,
        double alphaCC = 1)
    {
        var fck = concreteMaterial.fck;
        var fcd = (alphaCC * fck) / gammaC;
        // The design modulus is Ecm divided by gammaCE, while the strains at peak and ultimate
        // come from the material unchanged.
        var Ecd = concreteMaterial.Ecm / gammaCE;
        var epsilon_c1 = concreteMaterial.Epsilon_c1;
        var epsilon_cu1 = concreteMaterial.Epsilon_cu1;

        FullParabolaStressStrainRelations_Figure3_2 stressStrainRelations = new(fcd, Ecd, epsilon_c1, epsilon_cu1);
        return stressStrainRelations;
    }


    public static IStressStrainRelations GetFullParabolaStressStrainRelations_IncludingCreep(
        ConcreteMaterial concreteMaterial,
        double gammaC,
        double gammaCE,
        double phiEff,
        double alphaCC = 1)
    {
        var fck = concreteMaterial.fck;
        var fcd = (alphaCC * fck) / gammaC;
        // Creep divides the modulus by (1 + phiEff) and multiplies both strains by the same
        // factor, while fcd stays unchanged. With phiEff 2, Ecd becomes a third of its value and
        // the curve stretches three times along the strain axis.
        var Ecd = (concreteMaterial.Ecm / gammaCE) / (1 + phiEff);
        var epsilon_c1 = concreteMaterial.Epsilon_c1 * (1 + phiEff);
        var epsilon_cu1 = concreteMaterial.Epsilon_cu1 * (1 + phiEff);

        FullParabolaStressStrainRelations_Figure3_2 stressStrainRelations = new(fcd, Ecd, epsilon_c1, epsilon_cu1);
        return stressStrainRelations;
    }


    public static IStressStrainRelations GetFullParabolaStressStrainRelations_Fire(
        ConcreteMaterial concreteMaterial,
        double gammaC,
        double gammaCE,
        double temperaturePointM,
        Table3_1_ConcreteFireParameters concreteFireParameters = null)
    {
        var fck = concreteMaterial.fck;
        // Unlike the non-fire variants, fcd here has no alphaCC factor.
        var fcd = fck / gammaC;
        // A null table argument falls back to a newly built default table on each call.
        var concFireParameters = concreteFireParameters ?? new Table3_1_ConcreteFireParameters();
        // The strength at temperature is fcd scaled by the table's ratio for temperaturePointM and
        // this material. Both strains are read from the table by temperature and aggregate type,
        // not from the material's own strain values.
        var fcd_fi = fcd * concFireParameters.Get_fc0Ratio(temperaturePointM, concreteMaterial);
        var epsilon_c1 = concFireParameters.Get_Epsilon_c1(temperaturePointM, concreteMaterial.Aggregate);
        var epsilon_cu1 = concFireParameters.Get_Epsilon_cu1(temperaturePointM, concreteMaterial.Aggregate);

        FullParabolaStressStrainRelationsFire_Figure3_1 stressStrainRelations =
            new(fcd_fi, epsilon_c1, epsilon_cu1);
        return stressStrainRelations;
    }

    public static IStressStrainRelations GetFullParabolaStressStrainRelations_IncludingCreep_Fire(
        ConcreteMaterial concreteMaterial,
        double gammaC,
        double gammaCE,
        double phiEff,
        double temperaturePointM,
        Table3_1_ConcreteFireParameters concreteFireParameters = null)
    {
        var fck = concreteMaterial.fck;
        var fcd = fck / gammaC;
        var concFireParameters = concreteFireParameters ?? new Table3_1_ConcreteFireParameters();
        var fcd_fi = fcd * concFireParameters.Get_fc0Ratio(temperaturePointM, concreteMaterial);
        // Creep only stretches the temperature-dependent strains by (1 + phiEff). Unlike the
        // non-fire creep variant, no modulus is passed, and the reduced fcd_fi is left as it is.
        var epsilon_c1 = concFireParameters.Get_Epsilon_c1(temperaturePointM,
            concreteMaterial.Aggregate) * (1 + phiEff);
        var epsilon_cu1 = concFireParameters.Get_Epsilon_cu1(temperaturePointM,
            concreteMaterial.Aggregate) * (1 + phiEff);

        FullParabolaStressStrainRelationsFire_Figure3_1 stressStrainRelations =
            new(fcd_fi, epsilon_c1, epsilon_cu1);
        return stressStrainRelations;
    }


    private static List<Coordinate> GetCoordinatesForConcreteSection(
        ConcreteSections.RectangularConcreteSection concreteSection)
    {
        // The four corners run from (-W/2, -H/2) up to (-W/2, H/2), across to (W/2, H/2), then
        // down to (W/2, -H/2), so the rectangle's centroid is at the origin.
        var concreteCoordinates = new List<Coordinate>
        {
            new(-concreteSection.Width / 2, -concreteSection.Height / 2),
            new(-concreteSection.Width / 2, concreteSection.Height / 2),
            new(concreteSection.Width / 2, concreteSection.Height / 2),
            new(concreteSection.Width / 2, -concreteSection.Height / 2)
        };

        return concreteCoordinates;
    }

    private static List<Coordinate> GetCoordinatesForConcreteSection(
        ConcreteSections.CircularConcreteSection concreteSection)
    {
        List<Coordinate> concreteCoordinates = new List<Coordinate>();
        int numberOfPointsHalfCircleWithoutCenter = 9;
        // The half circle is split into 9 steps of π/9, which is 20°, and i runs from 0 to 9,
        // giving 10 points per half.
        var deltaPhi = Math.PI / numberOfPointsHalfCircleWithoutCenter;
        var radius = concreteSection.Diameter / 2;
        var topEdgeCoordinates = new List<Coordinate>();
        var bottomEdgeCoordinates = new List<Coordinate>();
        for (int i = 0; i <= numberOfPointsHalfCircleWithoutCenter; i++)
        {
            var phi = deltaPhi * i;
            bottomEdgeCoordinates.Add(new Coordinate((radius * Math.Cos(phi)),
                (radius * Math.Sin(phi))));
            // This list runs from (r, 0) through negative Y to (-r, 0). The other list covers
            // positive Y.
            topEdgeCoordinates.Add(new Coordinate((radius * Math.Cos(-phi)),
                (radius * Math.Sin(-phi))));
        }


        // Reversing makes the positive-Y half run from (-r, 0) back to (r, 0), so the joined 20
        // points trace the circle in one direction. (-r, 0) appears twice at the join, and (r, 0)
        // appears at both the start and the end.
        bottomEdgeCoordinates.Reverse();
        concreteCoordinates.AddRange(topEdgeCoordinates);
        concreteCoordinates.AddRange(bottomEdgeCoordinates);

        return concreteCoordinates;
    }

    private static List<Coordinate> GetCoordinatesForConcreteSection(
        ConcreteSections.TShapeConcreteSection concreteSection)
    {
        // This is the web's left-edge offset inside the flange, which centres the web under it.
        // With a 1000 flange and a 300 web, the web spans x from 350 to 650.
        var xCenterToCenterWeb = (concreteSection.WidthFlange - concreteSection.WidthWeb) / 2;
        // The outline is first drawn with the flange underside at y = 0, the flange top at
        // ThicknessFlange, and the web bottom at ThicknessFlange − Height.
        List<Coordinate> concreteCoordinates = new()
        {
            new Coordinate(0, 0),
            new Coordinate(0, concreteSection.ThicknessFlange),
            new Coordinate(concreteSection.WidthFlange, concreteSection.ThicknessFlange),
            new Coordinate(concreteSection.WidthFlange, 0),
            new Coordinate(xCenterToCenterWeb + concreteSection.WidthWeb, 0),
            new Coordinate(xCenterToCenterWeb + concreteSection.WidthWeb,
                -concreteSection.Height + concreteSection.ThicknessFlange),
            new Coordinate(xCenterToCenterWeb, -concreteSection.Height + concreteSection.ThicknessFlange),
            new Coordinate(xCenterToCenterWeb, 0)
        };

        var xToCenter = -concreteSection.WidthFlange / 2;
        // After the shift the flange top is at Height/2 and the web bottom is at −Height/2. With
        // Height 600 and flange thickness 150, the points move up by 150, so the web bottom goes
        // from −450 to −300.
        var yToCenter = concreteSection.Height / 2 - concreteSection.ThicknessFlange;
        List<Coordinate> coordinatesMoved = new List<Coordinate>();
        foreach (var coordinate in concreteCoordinates)
        {
            coordinatesMoved.Add(new Coordinate(coordinate.X + xToCenter, coordinate.Y + yToCenter));
        }

        return coordinatesMoved;
    }
}
