/*
 * Works out the design anchorage length of tension bars in a beam section. For each bar it finds
 * cd, the smallest of half the clear distance to the nearest other bar and the clear covers to the
 * relevant concrete edges. It then builds the bond stress (Eq8_2_fbd), the basic required length
 * (Eq8_3_lbrqd), the alpha factors from Table8_2_AlphaCoefficients, the minimum length
 * (Eq8_6_lbmin) and the design length (Eq8_4_lbd). The section, the partial factors and the
 * transverse pressure are fixed in the constructor and shared by every bar calculation. Each bar
 * gets one AnchorageLongitudinalReinforcement result.
 */
using MathNet.Numerics.LinearAlgebra;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage
{
    public class AnchoragedForceCalculator
    {

        /// <summary>
        /// The partial factors are copied once here. The transverse pressure defaults to 0, which
        /// later gives an alpha5 of 1.
        /// </summary>
        internal AnchoragedForceCalculator(BeamSection beamSection, IConcreteDesignFactors designFactors,double tranversePressure = 0)
        {
            BeamSection = beamSection;
            DesignFactors = designFactors;
            GammaC = designFactors.GammaC;
            GammaS = designFactors.GammaS;
            TransversePressure = tranversePressure;
            ConcreteSection = BeamSection.ConcreteSection;
        }

        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public IConcreteDesignFactors DesignFactors { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public double SupportLength { get; }
        public double TransversePressure { get; }


        /// <summary>
        /// Builds three lists of clear distances: to every other bar in the section, to the side
        /// edges (cys) and to the top and bottom edges (czs). It then returns the smallest of half
        /// the bar-to-bar distance, the smallest side cover and the smallest top or bottom cover.
        /// </summary>
        private double GetcdReinforcementRebar(IConcreteSection concreteSection, LongitudinalReinforcement reinforcement)
        {
            List<double> distanceFromReinforcementToReinforcement = new List<double>();
            List<double> cys = new List<double>();
            List<double> czs = new List<double>();

            List<LongitudinalReinforcement> reinforcements = new List<LongitudinalReinforcement>();
            reinforcements.AddRange(concreteSection.LongitudinalReinforcements);
            reinforcements.Remove(reinforcement);

            foreach (var item in reinforcements)
            {
                var differenceY = (reinforcement.yPosition - item.yPosition);
                var differenceZ = (reinforcement.zPosition - item.zPosition);
                // This is the clear distance between bar surfaces: the centre distance minus both
                // radii. For example, two 0.020 bars 0.060 apart give 0.040, which becomes 0.020
                // after halving.
                var distance = Math.Sqrt(Math.Pow(differenceY, 2) + Math.Pow(differenceZ, 2))
                    - reinforcement.Rebar.GetActualRadius()
                    - item.Rebar.GetActualRadius();
                distanceFromReinforcementToReinforcement.Add(distance);
            }



            // The edge covers depend on the section shape. Any shape other than rectangular,
            // circular or T-shaped throws.
            switch(concreteSection)
            {
                case RectangularConcreteSection rectangular:
                    (cys, czs) = GetcdValues(rectangular, reinforcement);
                    break;

                case CircularConcreteSection rectangular:
                    (cys, czs) = GetcdValues(rectangular, reinforcement);
                    break;

                case TShapeConcreteSection rectangular:
                    (cys, czs) = GetcdValues(rectangular, reinforcement);
                    break;

                default:
                    throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");

            }

            // A lone bar has no neighbours, so the bar-to-bar term stays at MaxValue and does not
            // govern the minimum.
            double cdEq8_3 = double.MaxValue;
            if (distanceFromReinforcementToReinforcement.Any()) cdEq8_3 = distanceFromReinforcementToReinforcement.Min();
            double cyd = 0;
            if(cys.Any()) cyd = cys.Min();
            double czd = czs.Min();

            double cd = Math.Min(Math.Min(cdEq8_3 / 2, cyd), czd);
            return cd;
        }

        private (List<double> cys, List<double> czs) GetcdValues(RectangularConcreteSection concreteSection, LongitudinalReinforcement item)
        {
            return GetcdValues(item,
                    concreteSection.ConcreteLeftLine.Start.y,
                    concreteSection.ConcreteRightLine.Start.y,
                    concreteSection.ConcreteTopLine.Start.z,
                    concreteSection.ConcreteBottomLine.Start.z);
        }
        /// <summary>
        /// Picks which edges bound the bar. A bar in the web only uses the bottom line's width and
        /// the full height. A bar in the flange only uses the top line's width, with the flange's
        /// underside as its lower edge. A bar in both uses the flange width and the full height.
        /// </summary>
        private (List<double> cys, List<double> czs) GetcdValues(TShapeConcreteSection concreteSection, LongitudinalReinforcement item)
        {
            bool isFlange = concreteSection.IsRebarInFlange(item);
            bool isWeb = concreteSection.IsRebarInWeb(item);
            bool isBoth = isFlange && isWeb;

            double? relevantLeftCy;
            double? relevantRightCy;
            double? relevantTopCz;
            double? relevantBottomCz;


            if (isWeb && !isBoth)
            {
                relevantLeftCy = concreteSection.ConcreteBottomLine.Start.y;
                relevantRightCy = concreteSection.ConcreteBottomLine.End.y;
                relevantTopCz = concreteSection.ConcreteTopLine.Start.z;
                relevantBottomCz = concreteSection.ConcreteBottomLine.Start.z;
            }
            else if (isFlange && !isBoth)
            {
                relevantLeftCy = concreteSection.ConcreteTopLine.Start.y;
                relevantRightCy = concreteSection.ConcreteTopLine.End.y;
                relevantTopCz = concreteSection.ConcreteTopLine.Start.z;
                // The flange's lower edge is found by measuring the flange thickness down from the
                // top line.
                relevantBottomCz = relevantTopCz - concreteSection.ThicknessFlange;
            }
            else if (isBoth)
            {
                relevantLeftCy = concreteSection.ConcreteTopLine.Start.y;
                relevantRightCy = concreteSection.ConcreteTopLine.End.y;
                relevantTopCz = concreteSection.ConcreteTopLine.Start.z;
                relevantBottomCz = concreteSection.ConcreteBottomLine.Start.z;
            }
            else
            {   if(ConcreteSection.IsRebarOutsideConcreteSection(item))
                {
                    // A bar outside the concrete gets zero covers instead of an exception. The
                    // caller also sets its cd to 0.
                    return (new List<double>() { 0 }, new List<double>() { 0 });
                }
                throw new Exception("Position of rebar could not be found");
            }


            if (!relevantLeftCy.HasValue ||
                !relevantRightCy.HasValue ||
                !relevantTopCz.HasValue ||
                !relevantBottomCz.HasValue)
                throw new Exception("Some value is null");


            return GetcdValues(item, relevantLeftCy.Value, relevantRightCy.Value, relevantTopCz.Value, relevantBottomCz.Value);
        }
        /// <summary>
        /// Gives the clear cover from the bar's surface to each of the four edges. Each value is
        /// clamped at 0, so a bar that crosses an edge gives 0 rather than a negative cover. For
        /// example, a left edge at 0 and a 0.020 bar at y = 0.050 give 0.040.
        /// </summary>
        private (List<double> cys, List<double> czs) GetcdValues(LongitudinalReinforcement item, double relevantLeftY, double relevantRightY, double relevantTopZ, double relevantBottomZ)
        {
            List<double> cys = new List<double>();
            List<double> czs = new List<double>();


            double distToLeftSide = Math.Max(item.yPosition - relevantLeftY - item.Rebar.GetActualRadius(), 0);
            double distToRightSide = Math.Max(relevantRightY - item.yPosition - item.Rebar.GetActualRadius(), 0);
            cys.Add(distToLeftSide);
            cys.Add(distToRightSide);

            double distToBottomSide = Math.Max(item.zPosition - relevantBottomZ - item.Rebar.GetActualRadius(), 0);
            double distToTopSide = Math.Max(relevantTopZ - item.zPosition - item.Rebar.GetActualRadius(), 0);
            czs.Add(distToBottomSide);
            czs.Add(distToTopSide);


            return (cys, czs);
        }        
        /// <summary>
        /// The distance is measured from the origin, so this treats the section's centre as (0, 0).
        /// Only a single radial value is added to czs, and cys is left empty.
        /// </summary>
        private (List<double> cys, List<double> czs) GetcdValues(CircularConcreteSection concreteSection, LongitudinalReinforcement item)
        {
            List<double> cys = new List<double>();
            List<double> czs = new List<double>();
            double radii = concreteSection.Diameter / 2;
            var distanceFromMidlineToRebar = Math.Sqrt(Math.Pow(item.zPosition, 2) + Math.Pow(item.yPosition, 2)) + item.Rebar.GetActualRadius();
            double distanceFromMidlineToEdge = radii - distanceFromMidlineToRebar;
            czs.Add(distanceFromMidlineToEdge);

            return (cys, czs);
        }

        /// <summary>
        /// Each bar in the list is handled on its own, and the results keep the input order.
        /// </summary>
        public List<AnchorageLongitudinalReinforcement> GetTensionAnchorageValue(List<LongitudinalReinforcement> longitudionalReinforcementInTension)
        {
            List<AnchorageLongitudinalReinforcement> anchorageLongitudinalReinforcements = new List<AnchorageLongitudinalReinforcement>();
            foreach (var longitudionalReinforcement in longitudionalReinforcementInTension)
            {
                //Longitudional Reinforcement values
                double diameter = longitudionalReinforcement.Rebar.NominelDiameter;
                // The design stress is taken as fyk/γS, so every bar is anchored for its full
                // design yield stress.
                double sigma_sd = longitudionalReinforcement.Material.fyk / GammaS;
                double cd = GetcdReinforcementRebar(ConcreteSection, longitudionalReinforcement);
                // This overrides whatever cd the geometry gave, so a bar outside the concrete gets
                // no cover benefit.
                if(ConcreteSection.IsRebarOutsideConcreteSection(longitudionalReinforcement))
                    cd = 0;


                double longitudionalReinforementArea = longitudionalReinforcement.Rebar.As;



                //Equation 8.2
                Eq8_2_fbd Eq8_2_Fbd = new Eq8_2_fbd(diameter, ConcreteSection.Material.fck, GammaC, DesignFactors.AlphaCT);


                //Equation 8.3
                
                Eq8_3_lbrqd Eq8_3_lbrqd = new Eq8_3_lbrqd(diameter, sigma_sd, Eq8_2_Fbd.fbd);


                //Equation 8.5 & 8.6
                double transverseReinforcementArea = 0;
                double K = 0;
                if(ConcreteSection.IsShearReinforced())
                {
                    var shearReinforcementArea = ConcreteSection.GetShearReinforcementRebarArea();
                    var spacing = ConcreteSection.GetS();
                    // The shear reinforcement area is divided by the spacing from GetS, giving an
                    // area per unit length.
                    transverseReinforcementArea = shearReinforcementArea / spacing;
                    // A corner-confined bar gets K = 0.10, and a bar lying on the shear
                    // reinforcement gets 0.05. Any other bar keeps K = 0, and GetAlpha3 then
                    // returns 1.
                    if (ConcreteSection.IsLongitudinalReinforcementCornerConfined(longitudionalReinforcement))
                    {
                        K = 0.10;
                    }
                    else if(ConcreteSection.IsLongitudinalReinforcementOnShearReinforcement(longitudionalReinforcement))
                    {
                        K = 0.05;
                    }
                }

                // alpha1 and alpha4 are fixed at 1. alpha2, alpha3 and alpha5 are each clamped to
                // 0.7–1. For example, a transverse pressure of 0 gives an alpha5 of 1.
                double alpha1 = Table8_2_AlphaCoefficients.GetAlpha1();
                double alpha2 = Table8_2_AlphaCoefficients.GetAlpha2(cd, diameter);
                double alpha3 = Table8_2_AlphaCoefficients.GetAlpha3(longitudionalReinforcement, transverseReinforcementArea, K);
                double alpha4= Table8_2_AlphaCoefficients.GetAlpha4();
                double alpha5 = Table8_2_AlphaCoefficients.GetAlpha5(TransversePressure);

                //Equation 8.6
                Eq8_6_lbmin Eq8_6 = new Eq8_6_lbmin(diameter, Eq8_3_lbrqd.lbrqd);


                //Calculation of the anchorage length
                Eq8_4_lbd Eq8_4_Lbd = new Eq8_4_lbd(alpha1, alpha2, alpha3, alpha4, alpha5,
                                            Eq8_3_lbrqd.lbrqd,
                                            Eq8_6.lbmin);


                // This uses the same fyk/γS stress as sigma_sd, times the bar area, so the force
                // matches the stress the length was designed for.
                var anchorageForce = longitudionalReinforcement.Rebar.As * longitudionalReinforcement.Material.fyk / GammaS;
                anchorageLongitudinalReinforcements.Add(new AnchorageLongitudinalReinforcement(longitudionalReinforcement,
                                                                                                Eq8_4_Lbd.lbd,
                                                                                                anchorageForce,
                                                                                                alpha1, alpha2, alpha3, alpha4, alpha5,
                                                                                                Eq8_6.lbmin));
            }

            return anchorageLongitudinalReinforcements;
        }
    }
}
