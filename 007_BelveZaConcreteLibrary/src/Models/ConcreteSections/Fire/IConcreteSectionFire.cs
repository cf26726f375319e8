/*
 * Extends a concrete section with fire data: a temperature at point M, the Table 3.1 concrete fire
 * parameters, the eccentricities in y and z in metres, and the point of maximum compression for a
 * given load angle.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.Services.GeometryService;

namespace BelveZa.Concrete.Library.Models.ConcreteSections.Fire
{
    public interface IConcreteSectionFire : IConcreteSection
    {
        double TemperaturePointM { get; }
        Table3_1_ConcreteFireParameters ConcreteFireParameters { get; }
        Coordinate GetPointAtMaxCompression(double loadAngle);

        /// <summary>
        /// [m]
        /// </summary>
        double EccentricityY { get; }
        /// <summary>
        /// [m]
        /// </summary>
        double EccentricityZ { get; }
    }
}
