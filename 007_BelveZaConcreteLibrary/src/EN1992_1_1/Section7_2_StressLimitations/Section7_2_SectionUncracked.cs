/*
 * Supplies the relative steel stress for the uncracked branch of the stress check. The base
 * constructor's call to CalculateRelativeStress triggers a chain of lazy properties. First the
 * section is turned into a shape using the concrete modulus, creep-adjusted or not, then rotated
 * by the direction of the moment vector and centred on its centroid. One Navier stress equation is
 * then built per circular shape, and the one with the largest |σs| / fy supplies the result.
 */
using MathNet.Numerics;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Services;
using BelveZa.Concrete.Library.Services.GeometryService;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations
{
    /// <summary>
    /// Stress limitation when the moment is below the cracking moment Mcr (uncracked section
    /// branch of EN 1992-1-1 7.2). The full uncracked cross-section participates and the
    /// reinforcement stresses are computed via Navier's formula on the rotated shape, using the
    /// modular ratio α (with a creep-modified concrete modulus when creep is included).
    /// </summary>
    public class Section7_2_SectionUncracked : Section7_2
    {
        #region Initialization


        internal Section7_2_SectionUncracked(BeamSection beamSection, SLSSettings slsSettings, double M0Eqp_M0Ed_Ratio) : base(beamSection, slsSettings, M0Eqp_M0Ed_Ratio)
        {

        }

        #endregion

        #region Shape

        /// <summary>
        /// Field initializers run before the base constructor, so these lazy caches are already
        /// null when the base constructor reaches CalculateRelativeStress.
        /// </summary>
        private Shape _shape = null;
        /// <summary>
        /// Uncracked concrete shape.
        /// </summary>
        public Shape RotatedUncrackedShape
        {
            get
            {
                _shape ??= GetUncrackedConcreteShape();
                return _shape;
            }
        }



        private Shape GetUncrackedConcreteShape()
        {

            double NEd = BeamSection.SectionalForce.NEd;
            double MyEd = BeamSection.SectionalForce.MyEd;
            double MzEd = BeamSection.SectionalForce.MzEd;
            // Direction of the moment vector in degrees: MyEd = 100, MzEd = 0 gives 0°, and MyEd =
            // 0, MzEd = 100 gives −90°. It is converted back to radians for the rotation.
            double angle = Math.Atan2(-MzEd, MyEd) * 180 / Math.PI;
           

            if (SLSSettings.IncludeCreepAndShringkage)
            {
              double Ecd_eff=  YoungsModulusServices.GetEcd_eff(BeamSection.ConcreteSection, 1, SLSSettings.RH, SLSSettings.t0, NEd , M0Eqp_M0Ed_Ratio);

                Shape shape = ShapeConverter.GetShapeForConcreteSection(BeamSection.ConcreteSection, Ecd_eff);
                Shape RotatedShape = ShapeConverter.GetRotatedShape(shape, angle * Math.PI / 180.0);
                // Moving to the centroid makes each bar's z coordinate a distance from the
                // centroidal axis, which the Navier equations below rely on.
                RotatedShape.MoveCenterToCentroid();
                return RotatedShape;
            }
            else
            {
                double Ecd = YoungsModulusServices.GetEcd(BeamSection.ConcreteSection, 1 );
                Shape shape = ShapeConverter.GetShapeForConcreteSection(BeamSection.ConcreteSection, Ecd);
                Shape RotatedShape = ShapeConverter.GetRotatedShape(shape, angle * Math.PI / 180.0);
                RotatedShape.MoveCenterToCentroid();
                return RotatedShape;
            }




        }
        #endregion


        #region Eq_NaviersStresses


        private List<Eq_NaviersStress> _eq_NaviersStresses = null;

        /// <summary>
        /// List of stress equations for all of the shapes.
        /// </summary>
        public List<Eq_NaviersStress> Eq_NaviersStresses
        {
            get
            {
                _eq_NaviersStresses ??= GetEq_NaviersStresses();
                return _eq_NaviersStresses;
            }
        }

        private Eq_NaviersStress _eq_NaviersStressMax = null;

        /// <summary>
        /// Eq_NaviersStress with max value of the stress limit servicability expression.
        /// </summary>
        public Eq_NaviersStress Eq_NaviersStressMax
        {
            get
            {
                _eq_NaviersStressMax ??= GetEq_NaviersStressMax();
                return _eq_NaviersStressMax;
            }
        }


        private List<Eq_NaviersStress> GetEq_NaviersStresses()
        {
            List<Eq_NaviersStress> out_ = new List<Eq_NaviersStress>();

            double NEd = BeamSection.SectionalForce.NEd;
            // The single resultant moment is used because the shape was already rotated by the
            // moment direction. It acts about the rotated y axis, together with Iy and each bar's
            // z.
            double MEd = ResultingMomentEquation.Create(BeamSection).MEd;

            double alpha = YoungsModulusServices.GetAlpha(BeamSection.ConcreteSection, 1, SLSSettings, NEd, M0Eqp_M0Ed_Ratio);
            // GetFy throws unless all bars share one fyk, and that exception surfaces from the
            // base constructor.
            double fy = GetFy();

            // Iy() and A() are re-evaluated for every circular shape. All equations share alpha,
            // NEd, MEd and fy.
            foreach (CircularShape circularShape in RotatedUncrackedShape.CircularShapes)
            {
                double z_i = circularShape.CenterCoordinate.z;
                out_.Add(new Eq_NaviersStress(alpha, NEd, MEd, z_i, RotatedUncrackedShape.Iy(), RotatedUncrackedShape.A(), fy));
            }
            return out_;
        }

        private Eq_NaviersStress GetEq_NaviersStressMax()
        {
            // Sorting by |σs| / fy in descending order and taking First selects the governing bar.
            // First throws when the shape has no circular shapes.
            return Eq_NaviersStresses.OrderByDescending(item => Math.Abs(item.SigmaS)/item.fy).ToList<Eq_NaviersStress>().First();
        }



        #endregion




        /// <summary>
        /// Calculates the relative stress.
        /// </summary>
        /// <returns>Relative stress.</returns>
        protected override double CalculateRelativeStress()
        {

            double relativeStress = Math.Abs(Eq_NaviersStressMax.SigmaS) / Eq_NaviersStressMax.fy;

            return relativeStress;

        }


        private double GetFy()
        {
            // Example: fyk values 500 and 500 give 500, while 500 and 550 have two distinct values
            // and throw. A null section, a null list or an empty list also throw.
            if (BeamSection.ConcreteSection?.LongitudinalReinforcements != null && BeamSection.ConcreteSection.LongitudinalReinforcements.Count > 0)
            {
                List<double> fyks = BeamSection.ConcreteSection.LongitudinalReinforcements.Select(item => item.Material.fyk).ToList<double>();

                List<double> fyksDistinct = fyks.Distinct().ToList();

                if(fyksDistinct.Count == 1)
                {
                    return fyksDistinct.First();
                }
            }
            throw new Exception("Fy could not be determined");
        }
    }
}
