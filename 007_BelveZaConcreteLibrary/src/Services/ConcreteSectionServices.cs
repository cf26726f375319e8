/*
 * Builds input geometry for reinforced concrete sections: a ready-made rectangular sample section,
 * bar centre coordinates for rectangular rows, circular rings, rectangular columns (corners, top
 * and bottom faces, sides) and walls, and thin lookups for minimum layer spacing and mandrel
 * diameter that pass straight to a design code or Table8_1N. Every coordinate method measures from
 * the section centre and returns plain tuples. The two GetLongitudinalReinforcement overloads then
 * turn such tuples into LongitudinalReinforcement objects, with Rebar for three-value tuples and
 * RebarInNet for four-value ones like those GetLongitudinalReinforcementForWall yields. The class
 * holds no state, so calls can come in any order.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_3_MandrelDiameters;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.Library.Services
{
    public class ConcreteSectionServices
    {
        /// <summary>
        /// Assembles a 0.600 by 0.40 sample section in the rebar diameters' length unit: C30
        /// concrete, five 20 mm-size bars in two rows and an 8 mm-size shear bar, with 0.03 passed
        /// as the cover-like value to RectangularConcreteSection.Create.
        /// </summary>
        public RectangularConcreteSection GetDefaultRectangularSection()
        {
            var concreteMaterial = new ConcreteMaterialServices().C30;
            var longReinforcements = new List<LongitudinalReinforcement>();
            var material = new ReinforcementMaterialServices().Y;
            // Each bar is given as (Y, Z): two bars at Z = -0.048 with Y = ±0.15, then three at Z
            // = +0.048 with Y = -0.15, 0 and 0.15.
            var longRein1 = new LongitudinalReinforcement(new Rebar(0.020), -0.15, -0.048, material, ConfinedReinforcementForCompressionMethod.Auto);
            var longRein2 = new LongitudinalReinforcement(new Rebar(0.020), 0.15, -0.048, material, ConfinedReinforcementForCompressionMethod.Auto);
            longReinforcements.Add(longRein1);
            longReinforcements.Add(longRein2);

            var longRein4 = new LongitudinalReinforcement(new Rebar(0.020), -0.15, 0.048, material, ConfinedReinforcementForCompressionMethod.Auto);
            var longRein5 = new LongitudinalReinforcement(new Rebar(0.020), 0.0, 0.048, material, ConfinedReinforcementForCompressionMethod.Auto);
            var longRein6 = new LongitudinalReinforcement(new Rebar(0.020), 0.15, 0.048, material, ConfinedReinforcementForCompressionMethod.Auto);

            longReinforcements.Add(longRein4);
            longReinforcements.Add(longRein5);
            longReinforcements.Add(longRein6);

            var shearReinforcementModel = new ShearReinforcement(new Rebar(0.008), 0.2, material);

            var sectionHeight = 0.600;
            Double? second = null;
            return RectangularConcreteSection.Create(sectionHeight, 0.40, concreteMaterial, longReinforcements, shearReinforcementModel, 0.03, second);
        }

        public double GetVerticalSpacing(IConcreteSection concreteSection, double nominelDiameter, DesignCode designCode)
        {
            // Takes dg from the section's material and forwards to the overload below, so that
            // overload holds the only null check on the design code.
            return GetVerticalSpacing(concreteSection.Material.dg, nominelDiameter, designCode);
        }
        public double GetVerticalSpacing(double dg, double nominelDiameter, DesignCode designCode)
        {
            if (designCode == null) throw new ArgumentNullException(nameof(designCode));
            return designCode.GetMinSpacingBetweenLayers(dg, nominelDiameter);
        }

        public double GetMendrelDiameter(double nominelDiameter, ReinforcementMaterial material)
        {
            if (material == null) throw new ArgumentNullException(nameof(material));
            // Unlike the overload below, this one rejects a null material before the table lookup.
            return Table8_1N.GetMinimumMandrelDiameter(nominelDiameter, material);
        }
        public double GetMendrelDiameter(double nominelDiameter, ReinforcementStandard standard, ReinforcingSteelClass steelClass)
        {
            return Table8_1N.GetMinimumMandrelDiameter(nominelDiameter, standard, steelClass);
        }

        public IEnumerable<(double X, double Y)> GetLongitudinalReinforcementForRectangularCrossSection(double height, double width, double cover, double stirrupsDiameter, double numberOfRebars, double rebarDiameter, double distanceFromTop)
        {
            return GetLongitudinalReinforcementForRectangularCrossSection(height, width, new ConcreteCoverModel(cover), stirrupsDiameter, numberOfRebars, rebarDiameter, distanceFromTop);
        }
        /// <summary>
        /// Spreads bars evenly in one row across the space between the centres of the two outermost
        /// bars. Only concreteCover.Sides is read, and every bar gets the same vertical coordinate.
        /// A count of zero or less yields an empty list.
        /// </summary>
        public IEnumerable<(double X, double Y)> GetLongitudinalReinforcementForRectangularCrossSection(double height, double width, ConcreteCoverModel concreteCover, double stirrupsDiameter, double numberOfRebars, double rebarDiameter, double distanceFromTop)
        {
            var longitudinalRebars = new List<(double X, double Y)>();
            double stirrupDiameter = stirrupsDiameter;
            // This is the centre-to-centre span of the outer bars, because each outer bar centre
            // sits half a bar diameter inside the stirrup. Example: width 0.40, side cover 0.03,
            // stirrup 0.008, bar 0.020 gives 0.40 - 0.06 - 0.016 - 0.020 = 0.304.
            double actualWidth = (width - concreteCover.Sides * 2 - stirrupDiameter * 2) - rebarDiameter;
            double distance = 0;
            if (numberOfRebars > 1)
            {
                // With 3 bars and the 0.304 span, the spacing is 0.152, so x comes out as -0.152,
                // 0 and 0.152. A single bar keeps distance at 0, which avoids dividing by zero.
                distance = actualWidth / (numberOfRebars - 1);
            }

            for (int i = 0; i < numberOfRebars; i++)
            {
                double x = -actualWidth / 2 + i * distance;
                double y = height / 2 - distanceFromTop;
                // Without this override a lone bar would sit at -actualWidth/2 instead of on the
                // centre line.
                if (numberOfRebars == 1)
                {
                    x = 0;
                }
                longitudinalRebars.Add((x, y));
            }

            return longitudinalRebars.AsReadOnly();
        }

        /// <summary>
        /// Places bars on a circle whose radius runs to the bar centres. It rejects a negative
        /// count or size and a non-positive section diameter. Zero bars give an empty list, one bar
        /// goes at the centre, and two or more bars are spaced evenly round the ring.
        /// </summary>
        public IEnumerable<(double Y, double Z)> GetLongitudinalReinforcementForCircularCrossSection(double numberOfRebars, double crossSectionDiameter, double rebarDiameter, double cover, double stirrupsDiameter)
        {
            var positions = new List<(double Y, double Z)>();

            if (numberOfRebars < 0)
                throw new ArgumentException($"'{numberOfRebars}' is not a valid input", nameof(numberOfRebars));
            if (crossSectionDiameter <= 0)
                throw new ArgumentException($"'{crossSectionDiameter}' is not a valid input", nameof(crossSectionDiameter));
            if (rebarDiameter < 0)
                throw new ArgumentException($"'{rebarDiameter}' is not a valid input", nameof(rebarDiameter));
            if (cover < 0)
                throw new ArgumentException($"'{cover}' is not a valid input", nameof(cover));
            if (stirrupsDiameter < 0)
                throw new ArgumentException($"'{stirrupsDiameter}' is not a valid input", nameof(stirrupsDiameter));

            // Example: diameter 0.5, cover 0.03, stirrup 0.01 and bar 0.02 give 0.25 - 0.03 - 0.01
            // - 0.01 = 0.2.
            double actualRadius = crossSectionDiameter / 2 - cover - stirrupsDiameter - rebarDiameter / 2;
            if (numberOfRebars == 0)
            {
                // No rebars to place
            }
            else if (numberOfRebars == 1)
            {
                positions.Add((0, 0));
            }
            else if (numberOfRebars == 2)
            {
                positions.Add(GetCoordinate(0, actualRadius));
                positions.Add(GetCoordinate(Math.PI, actualRadius));
            }
            else
            {
                double angleStep, angle;
                // Starting at 1.5π puts the first bar at (0, -r). For 4 bars the step is π/2,
                // giving (0, -r), (r, 0), (0, r) and (-r, 0) in that order.
                angle = 1.5 * Math.PI; // Start angle
                angleStep = 2 * Math.PI / numberOfRebars; // Calculate angle step
                for (int i = 0; i < numberOfRebars; i++)
                {
                    positions.Add(GetCoordinate(angle, actualRadius));
                    angle += angleStep; // Increment angle for the next rebar
                }
            }
            return positions;
        }

        /// <summary>
        /// The first tuple element is cos(angle)·radius and the second is sin(angle)·radius.
        /// Callers consume the tuple by position as (Y, Z).
        /// </summary>
        internal static (double z, double y) GetCoordinate(double angle, double radius)
        {
            var y = Math.Cos(angle) * radius;
            var z = Math.Sin(angle) * radius;
            return (y, z);
        }

        /// <summary>
        /// Puts one bar in each corner, inset by cover, stirrup and half the corner bar from both
        /// faces. The order is left-top, left-bottom, right-top, right-bottom. Example: 0.6 high,
        /// 0.4 wide, cover 0.03, stirrup 0.01, bar 0.02 gives an inset of 0.05, so x = ±0.15 and y
        /// = ±0.25.
        /// </summary>
        public IEnumerable<(double X, double Y)> GetCornersLongitudinalReinforcementForColumnCrossSection(double height, double width, double cover, double stirrupsDiameter, double cornerRebarDiameter)
        {
            var cornersLongitudinalRebars = new List<(double X, double Y)>();
            double distanceFromCornerToRebar = cover + stirrupsDiameter + cornerRebarDiameter / 2;
            var rebar1_x = -width / 2 + distanceFromCornerToRebar;
            var rebar2_x = width / 2 - distanceFromCornerToRebar;
            var rebar_yTop = height / 2 - distanceFromCornerToRebar;
            var rebar_yBottom = -height / 2 + distanceFromCornerToRebar;
            cornersLongitudinalRebars.Add((rebar1_x, rebar_yTop));
            cornersLongitudinalRebars.Add((rebar1_x, rebar_yBottom));
            cornersLongitudinalRebars.Add((rebar2_x, rebar_yTop));
            cornersLongitudinalRebars.Add((rebar2_x, rebar_yBottom));
            return cornersLongitudinalRebars.AsReadOnly();
        }

        /// <summary>
        /// Places intermediate bars between the corner bars on both the top and bottom faces,
        /// adding the top bar then the bottom bar for each index. A count of zero adds nothing.
        /// </summary>
        public IEnumerable<(double X, double Y)> GetTopBottomLongitudinalReinforcementForColumnCrossSection(double height, double width, double cover, double stirrupsDiameter, double cornerRebarDiameter, double numberOfRebars, double rebarDiameter)
        {
            var topBottomLongitudinalRebars = new List<(double X, double Y)>();
            var distanceFromSideToRebar = cover + stirrupsDiameter + rebarDiameter / 2;
            double rebarTop_y = height / 2 - distanceFromSideToRebar;
            double rebarBottom_y = -height / 2 + distanceFromSideToRebar;
            // This is the clear length between the inner faces of the two corner bars, less the
            // widths of the intermediate bars. It is split into numberOfRebars + 1 equal gaps.
            var availableWidth = width - 2 * (cover + stirrupsDiameter + cornerRebarDiameter) - numberOfRebars * rebarDiameter;
            var distanceBetweenRebars = availableWidth / (numberOfRebars + 1);
            for (int i = 0; i < numberOfRebars; i++)
            {
                // The position is the inner face of the left corner bar, plus (i+1) gaps, plus i
                // full bar widths and half a bar. Example: width 0.4, cover 0.03, stirrup 0.01,
                // corner 0.02, two 0.016 bars gives gap 0.248/3 ≈ 0.0827 and x ≈ -0.0493 and
                // +0.0493.
                var rebarX = -width / 2 + cover + stirrupsDiameter + cornerRebarDiameter + (i + 1) * distanceBetweenRebars + rebarDiameter * (i + 0.5);
                topBottomLongitudinalRebars.Add((rebarX, rebarTop_y));
                topBottomLongitudinalRebars.Add((rebarX, rebarBottom_y));
            }
            return topBottomLongitudinalRebars.AsReadOnly();
        }

        /// <summary>
        /// Mirrors the top/bottom method along the height, adding the right bar then the left bar
        /// at each level, with gaps measured between the corner bars' inner faces.
        /// </summary>
        public IEnumerable<(double X, double Y)> GetSidesLongitudinalReinforcementForColumnCrossSection(double height, double width, double cover, double stirrupsDiameter, double cornerRebarDiameter, double numberOfRebars, double rebarDiameter)
        {
            var sidesLongitudinalRebars = new List<(double X, double Y)>();
            var distanceFromSideToRebar = cover + stirrupsDiameter + rebarDiameter / 2;
            double rebarRight_x = width / 2 - distanceFromSideToRebar;
            double rebarLeft_x = -width / 2 + distanceFromSideToRebar;
            var availableHeight = height - 2 * (cover + stirrupsDiameter + cornerRebarDiameter) - numberOfRebars * rebarDiameter;
            var distanceBetweenRebars = availableHeight / (numberOfRebars + 1);
            for (int i = 0; i < numberOfRebars; i++)
            {
                var rebarY = -height / 2 + cover + stirrupsDiameter + cornerRebarDiameter + (i + 1) * distanceBetweenRebars + rebarDiameter * (i + 0.5);
                sidesLongitudinalRebars.Add((rebarRight_x, rebarY));
                sidesLongitudinalRebars.Add((rebarLeft_x, rebarY));
            }
            return sidesLongitudinalRebars.AsReadOnly();
        }

        public IEnumerable<(double X, double Y, double diameter, double meshRebarDiameter)> GetLongitudinalReinforcementForWall(
           double thickness,
           double width,
           double spacingOfRebars,
           double rebarDiameter,
           double distanceFromTop)
        {
            var longitudinalRebars = new List<(double X, double Y, double diameter, double meshRebarDiameter)>();
            // This ratio is the number of spacings that fit across the width, not a length. The
            // whole-number part becomes the bar count. If the width is smaller than the spacing,
            // the count is 0 and no bars are added.
            double realSpacing = width / spacingOfRebars;
            double numberOfRebars = Math.Floor(realSpacing);
            // Gives each placed bar an equivalent diameter, so the total area matches
            // width/spacing bars of rebarDiameter. Example: width 1.0, spacing 0.3, diameter 0.012
            // gives ratio 3.333, 3 bars and 0.012·√1.111 ≈ 0.01265.
            double distance = Math.Sqrt((realSpacing / numberOfRebars) * Math.Pow(rebarDiameter, 2));
            // Centres the group of bars on the width. For the example above, -0.5 + (1.0 - 0.6)/2
            // = -0.3, so x is -0.3, 0 and 0.3.
            double startPoint = -width / 2 + (width - (numberOfRebars - 1) * spacingOfRebars) / 2;
            for (int i = 0; i < numberOfRebars; i++)
            {
                double x = startPoint + i * spacingOfRebars;
                double y = thickness / 2 - distanceFromTop;
                if (numberOfRebars == 1)
                {
                    x = 0;
                }
                // The tuple carries the equivalent diameter and then the nominal one. The
                // four-value GetLongitudinalReinforcement overload reads them in that order for
                // RebarInNet.
                longitudinalRebars.Add((x, y, distance, rebarDiameter));
            }

            return longitudinalRebars.AsReadOnly();
        }

        /// <summary>
        /// Returns a new mutable list. Every bar gets the same material and confinement method, and
        /// the order of the input tuples is kept.
        /// </summary>
        public List<LongitudinalReinforcement> GetLongitudinalReinforcement(
            ReinforcementMaterial material,
            IEnumerable<(double Y, double Z, double diameter)> longitudinalRebars,
            ConfinedReinforcementForCompressionMethod confinedReinforcementForCompressionMethod)
        {
            var longitudinalReinforcement = new List<LongitudinalReinforcement>();
            foreach (var rebarInternal in longitudinalRebars)
            {
                var rebar = new Rebar(rebarInternal.diameter);
                var reinforcement = new LongitudinalReinforcement(rebar, rebarInternal.Y, rebarInternal.Z, material, confinedReinforcementForCompressionMethod);
                longitudinalReinforcement.Add(reinforcement);
            }
            return longitudinalReinforcement;
        }

        public List<LongitudinalReinforcement> GetLongitudinalReinforcement(
            ReinforcementMaterial material,
            IEnumerable<(double Y, double Z, double diameter, double netDiameter)> longitudinalRebars,
            ConfinedReinforcementForCompressionMethod confinedReinforcementForCompressionMethod)
        {
            var longitudinalReinforcement = new List<LongitudinalReinforcement>();
            foreach (var rebarInternal in longitudinalRebars)
            {
                var rebar = new RebarInNet(rebarInternal.diameter, rebarInternal.netDiameter);
                var reinforcement = new LongitudinalReinforcement(rebar, rebarInternal.Y, rebarInternal.Z, material, confinedReinforcementForCompressionMethod);
                longitudinalReinforcement.Add(reinforcement);
            }
            return longitudinalReinforcement;
        }
    }
}
