/*
 * Estimates the thermal curvature of a fire-exposed concrete section for the load direction set by
 * MyEd and MzEd, and from it a mid-length eccentricity. ReducedConcreteSectionHelpers supplies the
 * reduced section, the full section and the AnnexA temperature field. From these the code takes
 * the most compressed point, point T and the rebar temperatures. Points are rotated by minus the
 * load angle, so distances become differences of z coordinates. One method takes the larger of a
 * concrete-based and a reinforcement-based curvature. The other uses only a reinforcement-based
 * value with a different coefficient, and both split the curvature into y and z parts by the
 * cosine and sine of the load angle.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Services.GeometryService;
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.Library.Services
{
  public class ThermalExpansionServices
  {
    public ThermalExpansionServices(ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
    {
      this.ReducedConcreteSectionHelpers = reducedConcreteSectionHelpers;
    }

    public ReducedConcreteSectionHelpers ReducedConcreteSectionHelpers { get; }

    /// <summary>
    /// Each eccentricity is the curvature times L0fi²/8, and the returned tuple holds
    /// eccentricities despite its ky, kz names. Example: ky = 1e-3 and L0fi = 4 give 1e-3·16/8 =
    /// 2e-3.
    /// </summary>
    public (double ky, double kz) CalculateThermalEccentricityAccEN1992_1_2_2023_7_33(double MyEd, double MzEd , double L0fi)
    {
      var (ky , kz) = CalculateThermalCurvatureAccEN1992_1_2_2023(MyEd, MzEd);
      var thermalEccentricityY = ky * Math.Pow(L0fi, 2) / 8;
      var thermalEccentricityZ = kz * Math.Pow(L0fi, 2) / 8;
      return (thermalEccentricityY, thermalEccentricityZ);
    }

    public (double ky, double kz) CalculateThermalCurvatureAccEN1992_1_2_2023(double MyEd, double MzEd)
    {
      // With no moment there is no load direction, so (0, 0) is returned before any geometry or
      // temperature is read.
      if (MyEd == 0 && MzEd == 0) return (0, 0);
      var loadAngleInRadians = Math.Atan2(MzEd, MyEd);

      var pointAtMaxCompression = this.ReducedConcreteSectionHelpers
        .GetReducedConcreteSection()
        .GetPointAtMaxCompression(loadAngleInRadians);

      // Point T is taken from the full concrete section, while the compression point comes from
      // the reduced section.
      var pointT = this.ReducedConcreteSectionHelpers.ConcreteSection.GetPointTAccEN1992_1_2_2023(loadAngleInRadians);
      var thetaT = GetTemperatureAtPoint(pointT);

      var curvatureConcrete = CalculateThermalCurvatureAccEN1992_1_2_2023Concrete(
        thetaT,
        loadAngleInRadians,
        pointT,
        pointAtMaxCompression);

      var curvatureReinforcement = CalculateThermalCurvatureAccEN1992_1_2_2023Reinforcement(
        loadAngleInRadians,
        pointAtMaxCompression);

      // The larger of the concrete and reinforcement curvatures governs.
      var controllingCurvature = Math.Max(curvatureConcrete, curvatureReinforcement);

      var ky = controllingCurvature * Math.Cos(loadAngleInRadians);
      var kz = controllingCurvature * Math.Sin(loadAngleInRadians);
      return (ky, kz);
    }

    public (double ky, double kz) CalculateThermalCurvatureAccBEF(double MyEd, double MzEd)
    {
      if (MyEd == 0 && MzEd == 0) return (0, 0);
      var loadAngleInRadians = Math.Atan2(MzEd, MyEd);

      var pointAtMaxCompression = this.ReducedConcreteSectionHelpers
        .GetReducedConcreteSection()
        .GetPointAtMaxCompression(loadAngleInRadians);

      var  curvature = CalculateThermalCurvatureAccBEF(
        loadAngleInRadians,
        pointAtMaxCompression);

      var ky = curvature* Math.Cos(loadAngleInRadians);
      var kz = curvature * Math.Sin(loadAngleInRadians);
      return (ky, kz);
    }

    private double CalculateThermalCurvatureAccEN1992_1_2_2023Concrete(
      double theta, double loadAngle, Coordinate pointT, Coordinate pointAtMaxCompression)
    {
      // theta - 20 has a floor of 180, so any temperature at T up to 200 yields 180. Example: 150
      // gives 180, and 500 gives 480.
      var theta1 = Math.Max(theta - 20, 180);

      var pointTRotated = pointT.RotatePointAround0(-loadAngle);
      var pointRotated = pointAtMaxCompression.RotatePointAround0(-loadAngle);

      // With both points rotated by minus the load angle, d is the z distance from point T to the
      // most compressed point.
      var d = pointRotated.z - pointTRotated.z;

      return 12e-6 * theta1 / d;
    }

    private double CalculateThermalCurvatureAccEN1992_1_2_2023Reinforcement(double loadAngle, Coordinate pointAtMaxCompression)
    {
      var reinforcementTemperatures = GetReinforcementTemperatures(loadAngle);

      var rotatedPointAtMaxCompression = pointAtMaxCompression.RotatePointAround0(-loadAngle);

      // distanceMax runs from the compression point to the lowest rebar in rotated z; Min throws
      // InvalidOperationException if there are no rebar temperatures.
      var distanceMax = rotatedPointAtMaxCompression.z - reinforcementTemperatures.Min(item => item.RotatedPoint.z);
      // Only rebars below 90% of that span, measured from the compression point, are kept.
      // Example: a compression z of 0.30 and a lowest rebar z of -0.25 give distanceMax = 0.55 and
      // a cut-off of 0.30 - 0.495 = -0.195. If no rebar passes the filter, Average throws.
      var reinforcementTemperaturesToConsider =
        reinforcementTemperatures.FindAll(item => item.RotatedPoint.z < rotatedPointAtMaxCompression.z - 0.9 * distanceMax);
      var thetaS = reinforcementTemperaturesToConsider.Average(item => item.Theta);
      var theta0 = thetaS - 20;
      // d is measured to the highest of the kept rebars, the one nearest the compression point.
      var d = rotatedPointAtMaxCompression.z - reinforcementTemperaturesToConsider.Max(item => item.RotatedPoint.z);
      return 13.5e-6 * theta0 / d;
    }

    /// <summary>
    /// Uses the same rebar selection as the reinforcement method above, with a coefficient of 11e-6
    /// instead of 13.5e-6.
    /// </summary>
    private double CalculateThermalCurvatureAccBEF(double loadAngle, Coordinate pointAtMaxCompression)
    {
      var reinforcementTemperatures = GetReinforcementTemperatures(loadAngle);

      var rotatedPointAtMaxCompression = pointAtMaxCompression.RotatePointAround0(-loadAngle);

      var distanceMax = rotatedPointAtMaxCompression.z - reinforcementTemperatures.Min(item => item.RotatedPoint.z);
      var reinforcementTemperaturesToConsider =
        reinforcementTemperatures.FindAll(item => item.RotatedPoint.z < rotatedPointAtMaxCompression.z - 0.9 * distanceMax);
      var thetaS = reinforcementTemperaturesToConsider.Average(item => item.Theta);
      var theta0 = thetaS - 20;
      var d = rotatedPointAtMaxCompression.z - reinforcementTemperaturesToConsider.Max(item => item.RotatedPoint.z);
      return 11e-6 * theta0 / d;
    }

    private double GetTemperatureAtPoint(Coordinate point)
    {
      var temperature = ReducedConcreteSectionHelpers.AnnexA
        .GetTemperatureAtPoint(point.y, point.z);
      return temperature;
    }

    /// <summary>
    /// Builds one entry per AnnexA rebar temperature, each holding both the original and the
    /// rotated position.
    /// </summary>
    private List<ReinforcementTemperature> GetReinforcementTemperatures(double loadAngle )
    {
      var reinforcementsTemperatures = new List<ReinforcementTemperature>();
      foreach (var rebarTemperature in ReducedConcreteSectionHelpers.AnnexA.RebarTemperatures)
      {
        var point = new Coordinate(rebarTemperature.reinforcement.yPosition, rebarTemperature.reinforcement.zPosition);
        reinforcementsTemperatures.Add(ReinforcementTemperature.Create(rebarTemperature.temperature, point, loadAngle));
      }

      return reinforcementsTemperatures;
    }
  }

  /// <summary>
  /// Pairs a rebar temperature with its position before and after rotation by minus the load angle.
  /// </summary>
  internal class ReinforcementTemperature
  {
    internal static ReinforcementTemperature Create(double theta, Coordinate point, double loadAngle)
    {
      var rotatedPoint = point.RotatePointAround0(-loadAngle);
      return new ReinforcementTemperature(theta, point, rotatedPoint);
    }

    private ReinforcementTemperature(double theta, Coordinate point, Coordinate rotatedPoint)
    {
      this.Theta = theta;
      this.Point = point;
      this.RotatedPoint = rotatedPoint;

    }

    internal double Theta { get; }
    internal Coordinate Point { get; }
    internal Coordinate RotatedPoint { get; }
  }
}
