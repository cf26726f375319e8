/*
 * Provides shared, lazily cached section properties for a cross-section whose parts have been
 * reduced to effective widths. Subclasses supply the reduced shape, the validity test, the stress
 * points and the sub-panels through the abstract Get methods. Each public getter calls its method
 * once and keeps the result in a nullable backing field that is never cleared, so later input
 * changes are not picked up. A, Iy, Iz, the elastic moduli, StressPoints and SubPanels consult
 * IsGeometryValid first and give NaN or null when it is false, while Shape does not consult it.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections
{
    public abstract class EffectiveSection : IEffectiveSection
    {
        private bool? _IsGeometryValid;
        protected abstract bool GeometryIsValid();
        public bool IsGeometryValid
        {
            get
            {
                // The subclass test runs only on the first read; its result is then reused for
                // every later read.
                _IsGeometryValid ??= GeometryIsValid();

                return _IsGeometryValid.Value;
            }
        }

        private Shape? _Shape = null;
        protected abstract Shape GetShape();
        public Shape Shape
        {
            get
            {
                // Shape is built on first access without consulting IsGeometryValid, so the
                // subclass GetShape checks its own inputs and may throw for bad widths.
                _Shape ??= GetShape();

                return _Shape;
            }
        }

        private double? _A = null;
        public double A
        {
            get
            {
                // Validity is checked on every read, but once computed the value is reused. For
                // invalid geometry nothing is cached and NaN is returned.
                if (IsGeometryValid)
                {
                    _A ??= Shape.A();

                    return _A.Value;
                }

                return double.NaN;
            }
        }

        private double? _Iy = null;
        public double Iy
        {
            get
            {
                if (IsGeometryValid)
                {
                    _Iy ??= Shape.Iy();

                    return _Iy.Value;
                }

                return double.NaN;
            }
        }

        private double? _Iz = null;
        public double Iz
        {
            get
            {
                if (IsGeometryValid)
                {
                    _Iz ??= Shape.Iz();

                    return _Iz.Value;
                }

                return double.NaN;
            }
        }

        private double? _W_ely = null;
        public double W_ely
        {
            get
            {
                if (IsGeometryValid)
                {
                    _W_ely ??= GetElasticWy();

                    return _W_ely.Value;
                }

                return double.NaN;
            }
        }

        private double? _W_elz = null;
        public double W_elz
        {
            get
            {
                if (IsGeometryValid)
                {
                    _W_elz ??= GetElasticWz();

                    return _W_elz.Value;
                }

                return double.NaN;
            }
        }

        /// <summary>
        /// This compares the largest y of this shape with that of the gross shape, so with both
        /// shapes centred it is the y offset added to gross stress points. For example, a max y of
        /// 52 against 50 gives 2. The y difference feeds eNz and the z difference feeds eNy.
        /// </summary>
        public double eNz => Shape.MaxY() - BaseSection.Shape.MaxY();

        public double eNy => Shape.MaxZ() - BaseSection.Shape.MaxZ();

        private List<StressPoint>? _StressPoints = null;
        protected abstract List<StressPoint> GetStressPoints();
        public List<StressPoint>? StressPoints
        {
            get
            {
                if (IsGeometryValid)
                {
                    _StressPoints ??= GetStressPoints();

                    return _StressPoints;
                }

                return null;
            }
        }

        private List<ISubPanel>? _SubPanels;
        protected abstract List<ISubPanel> GetSubPanels();
        public List<ISubPanel>? SubPanels
        {
            get
            {
                if (IsGeometryValid)
                {
                    _SubPanels ??= GetSubPanels();

                    return _SubPanels;
                }

                return null;
            }
        }

        /// <summary>
        /// The gross section supplies the outer outline, the stress points and the area limit that
        /// the subclasses check against.
        /// </summary>
        protected EffectiveSection(ISection baseSection)
        {
            BaseSection = baseSection;
        }

        public ISection BaseSection { get; }

        /// <summary>
        /// Builds a rectangular hole from two opposite corners, walking (y1,z1), (y1,z2), (y2,z2),
        /// (y2,z1) as internal borders.
        /// </summary>
        protected Shape GetRectangularHole(double y1, double z1, double y2, double z2)
        {
            List<Coordinate> coordinates = new List<Coordinate>()
            {
                new Coordinate(y1, z1),
                new Coordinate(y1, z2),
                new Coordinate(y2, z2),
                new Coordinate(y2, z1)
            };

            List<Line> borders = new List<Line>()
            {
                new StraightLine(coordinates[0],coordinates[1], LineType.Internal),
                new StraightLine(coordinates[1],coordinates[2], LineType.Internal),
                new StraightLine(coordinates[2],coordinates[3], LineType.Internal),
                new StraightLine(coordinates[3],coordinates[0], LineType.Internal)
            };

            // The sign of the summed DoubleIntegralOf1 depends on corner order, and callers pass
            // z1 either above or below z2. A negative sum reverses the corners to flip the walking
            // direction, and a sum that is still negative throws.
            if (borders.Sum(item => item.DoubleIntegralOf1()) < 0)
            {
                coordinates.Reverse();
                borders = new List<Line>()
                {
                    new StraightLine(coordinates[0],coordinates[1],LineType.Internal),
                    new StraightLine(coordinates[1],coordinates[2],LineType.Internal),
                    new StraightLine(coordinates[2],coordinates[3],LineType.Internal),
                    new StraightLine(coordinates[3],coordinates[0],LineType.Internal),
                };

                if (borders.Sum(item => item.DoubleIntegralOf1()) < 0)
                {
                    throw new Exception("Area should be positive");
                }
            }

            return new Shape(borders, ShapeType.Hole);
        }

        /// <summary>
        /// Divides Iy by the z extreme farthest from the origin, which is the neutral axis because
        /// subclasses centre the shape on its centroid. For example, MaxZ 60 and MinZ -40 give 60,
        /// so Iy 1200 yields 20.
        /// </summary>
        private double GetElasticWy()
        {
            double maxDistanceFromNeutralAxis = Shape.MaxZ();
            double minDistanceFromNeutralAxis = Shape.MinZ();

            double worstDistanceFromNeutralAxis = Math.Max(maxDistanceFromNeutralAxis, -minDistanceFromNeutralAxis);

            return Iy / worstDistanceFromNeutralAxis;
        }

        /// <summary>
        /// Mirrors GetElasticWy about z, using the y extremes and Iz.
        /// </summary>
        private double GetElasticWz()
        {
            double maxDistanceFromNeutralAxis = Shape.MaxY();
            double minDistanceFromNeutralAxis = Shape.MinY();

            double worstDistanceFromNeutralAxis = Math.Max(maxDistanceFromNeutralAxis, -minDistanceFromNeutralAxis);

            return Iz / worstDistanceFromNeutralAxis;
        }
    }
}
