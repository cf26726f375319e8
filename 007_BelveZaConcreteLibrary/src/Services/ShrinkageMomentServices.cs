using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.NeutralAxis;
using BelveZa.Concrete.Library.Services.GeometryService;
using MathNet.Numerics.LinearAlgebra;

namespace BelveZa.Concrete.Library.Services
{
  public class ShrinkageMomentServices
  {
    /// <summary>
    /// Stores the section, the partial factor by which Ecm is divided, and the two services that
    /// supply cracking moments and cracked biaxial stiffness; no argument is checked for null.
    /// </summary>
    public ShrinkageMomentServices(IConcreteSection concreteSection, double gammaCE, CrackingMomentServices crackingMomentServices, ConcreteBeamStiffnessServices concreteBeamStiffnessServices)
    {
      this.ConcreteSection = concreteSection;
      this.GammaCE = gammaCE;
      this.CrackingMomentServices = crackingMomentServices;
      this.ConcreteBeamStiffnessServices = concreteBeamStiffnessServices;
    }

    public IConcreteSection ConcreteSection { get; set; }
    public double GammaCE { get; set; }
    public CrackingMomentServices CrackingMomentServices { get; set; }
    public ConcreteBeamStiffnessServices ConcreteBeamStiffnessServices { get; set; }

    /// <summary>
    /// Returns the biaxial shrinkage curvature split into y and z parts along the load direction
    /// atan2(MzEd, MyEd). When MyEd and MzEd are both zero the curvature stays 0 and (0, 0) is
    /// returned. Example: MyEd = 10 and MzEd = 10 give an angle of π/4, so a curvature k becomes
    /// (0.707k, 0.707k).
    /// </summary>
    public (double Ky, double Kz) GetShrinkageCurvatures(double NEd, double MyEd, double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
      // The uncracked curvature is computed on the section rotated by the load angle; it serves
      // both as the result for an uncracked section and as one input to Eq7_18.
      double curvatureUncracked1 = GetUncrackedShrinkageCurvatureAboutY1Axis(NEd, MyEd, MzEd, RH, t0, M0Eqp_M0Ed_Ratio);
      double curvatureShrinkage = 0;
      if (MyEd != 0 || MzEd != 0)
      {
        // This cracking moment includes creep and is used twice: for the crack test and as the Mcr
        // input to Eq7_19.
        double McrBiaxial =  CrackingMomentServices.GetMcr_Biaxial_IncludingCreep(NEd, MyEd, MzEd, RH,
          t0, M0Eqp_M0Ed_Ratio);
        bool isCracked = CrackingMomentServices.IsCracked(NEd, MyEd, MzEd, McrBiaxial, false, false);
        if (isCracked)
        {
          double curvatureCracked =
            GetCrackedShrinkageCurvatureAboutY1Axis(NEd, MyEd, MzEd, RH, t0, M0Eqp_M0Ed_Ratio);
          // loads.MTotal is the moment handed to Eq7_19 together with McrBiaxial; the three true
          // flags are passed to GetLoads as they stand.
          var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, MzEd,
            true, true, true);
          double momentTotal = loads.MTotal;
          var distributionCoefficient7_19 = new Eq7_19_DistributionCoefficient(momentTotal, McrBiaxial);
          var zeta = distributionCoefficient7_19.Zeta;
          // Eq7_18 combines the uncracked and cracked curvatures using zeta, and its Alpha is
          // taken as the shrinkage curvature.
          var alphaEffective7_18 = new Eq7_18_EffectiveParameter(curvatureUncracked1,
            curvatureCracked, zeta);
          curvatureShrinkage = alphaEffective7_18.Alpha;
        }
        else
        {
          curvatureShrinkage = curvatureUncracked1;
        }
      }

      // Here the signs of ky and kz come only from the cosine and sine of the load angle; the
      // single-axis methods instead use GetCurvatureWithcorrectSign.
      double loadAngle = GetLoadAngle(MyEd, MzEd);
      double ky = curvatureShrinkage * Math.Cos(loadAngle);
      double kz = curvatureShrinkage * Math.Sin(loadAngle);

      return (ky, kz);
    }

    /// <summary>
    /// Shrinkage curvature for bending about y alone. The sign comes from
    /// GetCurvatureWithcorrectSign: negative for MyEd &gt;= 0 and positive for MyEd &lt; 0, so MyEd
    /// = 0 returns the uncracked curvature as a negative value.
    /// </summary>
    public double GetShrinkageCurvatureYAxis(double NEd, double MyEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
      double curvatureUncracked =  GetUncrackedShrinkageCurvatureYAxis(NEd, MyEd, RH
        , t0, M0Eqp_M0Ed_Ratio);
      if (MyEd != 0)
      {
        double McrBiaxial = CrackingMomentServices.GetMcr_Biaxial_IncludingCreep(NEd, MyEd, 0, RH,
          t0, M0Eqp_M0Ed_Ratio);
        // Cracking is decided by comparing magnitudes only, not through
        // CrackingMomentServices.IsCracked as in the biaxial method. Example: Mcr = 40 and MyEd =
        // -50 give 40 < 50, so the section counts as cracked.
        bool isCracked = Math.Abs(McrBiaxial) < Math.Abs(MyEd);
        if (isCracked)
        {
          double curvatureCracked =
            GetCrackedShrinkageCurvatureYAxis(NEd, MyEd, RH, t0, M0Eqp_M0Ed_Ratio);
          // MyEd itself, not a combined total moment, is compared with the cracking moment inside
          // Eq7_19.
          var distributionCoefficient7_19 = new Eq7_19_DistributionCoefficient(MyEd, McrBiaxial);
          var zeta = distributionCoefficient7_19.Zeta;
          var alphaEffective7_18 = new Eq7_18_EffectiveParameter(curvatureUncracked,
            curvatureCracked, zeta);
          double curvatureShrinkage = alphaEffective7_18.Alpha;
          return GetCurvatureWithcorrectSign(curvatureShrinkage, MyEd);
        }
        else
        {
          return GetCurvatureWithcorrectSign(curvatureUncracked, MyEd);
        }
      }
      else
      {
        return GetCurvatureWithcorrectSign(curvatureUncracked, MyEd);
      }
    }

    /// <summary>
    /// Mirrors GetShrinkageCurvatureYAxis for MzEd. It passes 0 as MyEd to the cracking-moment call
    /// and applies the same sign rule to MzEd.
    /// </summary>
    public double GetShrinkageCurvatureZAxis(double NEd, double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
      double curvatureUncracked =  GetUncrackedShrinkageCurvatureZAxis(NEd, MzEd, RH
        , t0, M0Eqp_M0Ed_Ratio);
      if (MzEd != 0)
      {
        double McrBiaxial = CrackingMomentServices.GetMcr_Biaxial_IncludingCreep(NEd, 0, MzEd, RH,
          t0, M0Eqp_M0Ed_Ratio);
        bool isCracked = Math.Abs(McrBiaxial) < Math.Abs(MzEd);
        if (isCracked)
        {
          double curvatureCracked =
            GetCrackedShrinkageCurvatureZAxis(NEd, MzEd, RH, t0, M0Eqp_M0Ed_Ratio);
          var distributionCoefficient7_19 = new Eq7_19_DistributionCoefficient(MzEd, McrBiaxial);
          var zeta = distributionCoefficient7_19.Zeta;
          var alphaEffective7_18 = new Eq7_18_EffectiveParameter(curvatureUncracked,
            curvatureCracked, zeta);
          double curvatureShrinkage = alphaEffective7_18.Alpha;
          return GetCurvatureWithcorrectSign(curvatureShrinkage, MzEd);
        }
        else
        {
          return GetCurvatureWithcorrectSign(curvatureUncracked, MzEd);
        }
      }
      else
      {
        return GetCurvatureWithcorrectSign(curvatureUncracked, MzEd);
      }
    }

    /// <summary>
    /// Cracked curvature for bending about y. The concrete shape is built with the effective
    /// modulus and rotated by the neutral-axis angle for MyEd. CrackedNeutralAxisFinder then
    /// replaces it with the cracked section shape, which is re-centred before Iy and S are taken.
    /// </summary>
    private double GetCrackedShrinkageCurvatureYAxis(double NEd, double MyEd, double RH,
      double t0, double M0Eqp_M0Ed_Ratio)
    {
      double EcEff = YoungsModulusServices.GetEcd_eff(ConcreteSection, this.GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);

      double loadAngleInRadians = NeutralAxisCalculator.GetNeutralAxisAngleMyBendingInRadians(MyEd);
      var initialShapeWithoutRebars = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, EcEff);
      var rotatedShape = ShapeConverter.GetRotatedShape(initialShapeWithoutRebars, loadAngleInRadians);
      var crackedShape = new CrackedNeutralAxisFinder(rotatedShape, MyEd, NEd)
        .GetCrackedSectionShape();
      // Moving the origin to the centroid makes Iy and every Sy refer to the centroid of the
      // cracked shape rather than the earlier origin.
      crackedShape.MoveCenterToCentroid();
      double Iy = crackedShape.Iy();
      // S sums each circular shape's Sy divided by its Weight, so only the circular shapes
      // contribute to the first moment.
      double S = crackedShape.CircularShapes.Sum(item => item.Sy() / item.Weight);

      double Ky = GetShrinkageCurvature(RH, t0, NEd, M0Eqp_M0Ed_Ratio, S, Iy);
      return Ky;
    }

    /// <summary>
    /// Takes the same steps as the y-axis version, but with the neutral-axis angle for MzEd. The
    /// result is named Kz, yet it is computed from the Iy and Sy of the rotated shape.
    /// </summary>
    private double GetCrackedShrinkageCurvatureZAxis(double NEd, double MzEd, double RH,
      double t0, double M0Eqp_M0Ed_Ratio)
    {
      double EcEff = YoungsModulusServices.GetEcd_eff(ConcreteSection, this.GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);

      double loadAngleInRadians = NeutralAxisCalculator.GetNeutralAxisAngleMzBendingInRadians(MzEd);
      var initialShapeWithoutRebars = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, EcEff);
      var rotatedShape = ShapeConverter.GetRotatedShape(initialShapeWithoutRebars, loadAngleInRadians);
      var crackedShape = new CrackedNeutralAxisFinder(rotatedShape, MzEd, NEd)
        .GetCrackedSectionShape();
      crackedShape.MoveCenterToCentroid();
      double Iy = crackedShape.Iy();
      double S = crackedShape.CircularShapes.Sum(item => item.Sy() / item.Weight);

      double Kz = GetShrinkageCurvature(RH, t0, NEd, M0Eqp_M0Ed_Ratio, S, Iy);
      return Kz;
    }

    /// <summary>
    /// Uncracked counterpart of GetCrackedShrinkageCurvatureYAxis: the whole rotated shape is
    /// re-centred on its centroid and used without a crack search.
    /// </summary>
    private double GetUncrackedShrinkageCurvatureYAxis(double NEd, double MyEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
      double EcEff = YoungsModulusServices.GetEcd_eff(ConcreteSection, this.GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);

      double loadAngleInRadians = NeutralAxisCalculator.GetNeutralAxisAngleMyBendingInRadians(MyEd);
      var initialShapeWithoutRebars = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, EcEff);
      var rotatedShape = ShapeConverter.GetRotatedShape(initialShapeWithoutRebars, loadAngleInRadians);
      rotatedShape.MoveCenterToCentroid();
      double Iy = rotatedShape.Iy();
      double S = rotatedShape.CircularShapes.Sum(item => item.Sy() / item.Weight);

      double Ky = GetShrinkageCurvature(RH, t0, NEd, M0Eqp_M0Ed_Ratio, S, Iy);
      return Ky;
    }

    /// <summary>
    /// Here the shape is rotated by atan2(MzEd, MyEd) instead of by a neutral-axis angle, so Iy and
    /// S belong to the axis tied to the load direction.
    /// </summary>
    private double GetUncrackedShrinkageCurvatureAboutY1Axis(double NEd, double MyEd, double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
      double EcEff = YoungsModulusServices.GetEcd_eff(ConcreteSection, this.GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);

      double loadAngleInRadians = GetLoadAngle(MyEd, MzEd);
      var initialShapeWithoutRebars = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, EcEff);
      var rotatedShape = ShapeConverter.GetRotatedShape(initialShapeWithoutRebars, loadAngleInRadians);
      rotatedShape.MoveCenterToCentroid();
      double Iy = rotatedShape.Iy();
      double S = rotatedShape.CircularShapes.Sum(item => item.Sy() / item.Weight);

      double Ky = GetShrinkageCurvature(RH, t0, NEd, M0Eqp_M0Ed_Ratio, S, Iy);
      return Ky;
    }

    /// <summary>
    /// Cracked curvature about the load-direction axis. Iy, Iz, Iyz, the point (YTp, ZTp) and
    /// Ec_eff all come from ConcreteBeamStiffnessServices rather than from a crack search in this
    /// class.
    /// </summary>
    private double GetCrackedShrinkageCurvatureAboutY1Axis(double NEd, double MyEd, double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
      ConcreteStiffnessResult stiffnessResult = ConcreteBeamStiffnessServices
        .GetICracked_FullParabola_IncludingCreep_Biaxial( NEd, MyEd, MzEd,
          RH, t0, M0Eqp_M0Ed_Ratio);

      double loadAngleInRadians = GetLoadAngle(MyEd, MzEd);
      // (YTp, ZTp) is rotated by minus the load angle. Example: an angle of π/2 and (YTp, ZTp) =
      // (0.1, 0) give (yToo, zToo) = (0, -0.1).
      double yToo = stiffnessResult.YTp * Math.Cos(-loadAngleInRadians)
                    - stiffnessResult.ZTp * Math.Sin(-loadAngleInRadians);
      double zToo = stiffnessResult.YTp * Math.Sin(-loadAngleInRadians)
                    + stiffnessResult.ZTp * Math.Cos(-loadAngleInRadians);

      var initialShapeWithoutRebars = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, stiffnessResult.Ec_eff);
      var rotatedShape = ShapeConverter.GetRotatedShape(initialShapeWithoutRebars, loadAngleInRadians);
      // The rotated shape is shifted by (yToo, zToo) before S is summed from its circular shapes.
      rotatedShape.MoveCenterByDistance(yToo, zToo);
      var rotationMatrix = GetBMatrix(loadAngleInRadians);
      var constitutiveMatrix = GetConstitutiveMatrix(stiffnessResult.Iy, stiffnessResult.Iz, stiffnessResult.Iyz);
      // BᵀIB carries the second-moment matrix into the rotated axes, and entry [0,0] works out to
      // Iy·cos² − 2·Iyz·sin·cos + Iz·sin². Example: an angle of 0 gives Iy, and π/2 gives Iz.
      Matrix<double> stiffnessMatrix = rotationMatrix.Transpose() * constitutiveMatrix * rotationMatrix;
      double Iy1 = stiffnessMatrix[0, 0];

      double Su = rotatedShape.CircularShapes.Sum(item => item.Sy() / item.Weight);

      double Ky1 = GetShrinkageCurvature(RH, t0, NEd, M0Eqp_M0Ed_Ratio, Su, Iy1);
      return Ky1;
    }

    private double GetUncrackedShrinkageCurvatureZAxis(double NEd, double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio )
    {
      double EcEff = YoungsModulusServices.GetEcd_eff(ConcreteSection, this.GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);

      double loadAngleInRadians = NeutralAxisCalculator.GetNeutralAxisAngleMzBendingInRadians(MzEd);
      var initialShapeWithoutRebars = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, EcEff);
      var rotatedShape = ShapeConverter.GetRotatedShape(initialShapeWithoutRebars, loadAngleInRadians);
      rotatedShape.MoveCenterToCentroid();
      double Iy = rotatedShape.Iy();
      double S = rotatedShape.CircularShapes.Sum(item => item.Sy() / item.Weight);

      double Kz = GetShrinkageCurvature(RH, t0, NEd, M0Eqp_M0Ed_Ratio, S, Iy);
      return Kz;
    }


    private double GetShrinkageCurvature(double RH, double t0, double NEd, double M0Eqp_M0Ed_Ratio, double S, double I)
    {
      var epsilonCs = new Section3_1_4_ShrinkageStrain(ConcreteSection, RH);
      double alpha_eff = YoungsModulusServices.GetAlphaEff(ConcreteSection, this.GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);

      var eq7_21 = new Eq7_21_ShrinkageCurvature(epsilonCs.Epsilon_cs, alpha_eff, S, I);
      double curvature = eq7_21.K_cs;
      return curvature;
    }

    /// <summary>
    /// Math.Atan2 returns an angle in (−π, π]; when both moments are zero it returns 0.
    /// </summary>
    private double GetLoadAngle(double MyEd, double MzEd)
    {
      double loadAngleInRadians = Math.Atan2(MzEd, MyEd);
      return loadAngleInRadians;
    }

    private double GetCurvatureWithcorrectSign(double curvature, double MEd )
    {
      // Only the sign of MEd matters: the curvature's magnitude is kept and made negative for MEd
      // >= 0. Example: a curvature of -3e-6 with MEd = -20 gives +3e-6.
      return MEd >= 0 ? -Math.Abs(curvature) : Math.Abs(curvature);
    }

    /// <summary>
    /// Standard 2×2 rotation matrix for the given angle, used as B in
    /// GetCrackedShrinkageCurvatureAboutY1Axis.
    /// </summary>
    private Matrix<double> GetBMatrix(double angleInRadians)
    {
      var sin = Math.Sin(angleInRadians) ;
      var cos = Math.Cos(angleInRadians);
      Matrix<double> rotationMatrix = Matrix<double>.Build.DenseOfArray(new double[,]
      {
        {cos, -sin},
        {sin, cos}
      });
      return rotationMatrix;
    }

    /// <summary>
    /// Second-moment matrix with the product of inertia entered as −Iyz off the diagonal.
    /// </summary>
    private Matrix<double> GetConstitutiveMatrix(double Iy, double Iz, double Iyz)
    {
      Matrix<double> IMatrix = Matrix<double>.Build.DenseOfArray(new double[,]
      {
        {Iy, -Iyz},
        {-Iyz, Iz}
      });
      return IMatrix;
    }
  }
}
