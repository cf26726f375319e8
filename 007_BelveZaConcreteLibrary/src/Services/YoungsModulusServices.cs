/*
 * Derives the elastic values used by the deflection and shrinkage calculations: the design modulus
 * Ecm / gammaCE, an effective modulus reduced for creep, and steel-to-concrete modular ratios.
 * GetAlphaEff and both GetAlpha overloads build on GetEcd_eff, GetEcd and GetEs, so a NaN from
 * GetEs passes straight into any modular ratio.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.Services
{
  public static class YoungsModulusServices
  {
    public static double GetEcd_eff(
      IConcreteSection concreteSection, double gammaCE, double RH, double t0, double NEd, double M0Eqp_M0Ed_Ratio )
    {
      // 3.1.4 Eq.(3.6) The nominal secant modulus of elasticity of concrete for ultimate states
      double Ec = concreteSection.Material.Ecm;
      double Ecd = Ec / gammaCE;

      //3.1.4 Eq.(3.7) Non-linear creep coefficient φ(∞, t0) for load applied at t0
      var creepCoefficient = Section3_1_4_Creep.Eq3_7_NonLinearCreepCoefficient(
          concreteSection, RH, t0, NEd);

      // The creep coefficient is scaled by the moment ratio passed in. Example: a creep
      // coefficient of 2.0 with a ratio of 0.6 gives 1.2.
      var nonLinearRatio = creepCoefficient * M0Eqp_M0Ed_Ratio;

      // 7.4.1 Eq. (7.20): Effective modulus of elasticity of concrete
      var eq7_20 = new Eq7_20_Eceff(Ecd, nonLinearRatio);
      double Ec_eff = eq7_20.Ec_eff;
      return Ec_eff;
    }

    public static double GetEcd(
      IConcreteSection concreteSection, double gammaCE )
    {
      // 3.1.4 Eq.(3.6) The nominal secant modulus of elasticity of concrete for ultimate states
      double Ec = concreteSection.Material.Ecm;
      double Ecd = Ec / gammaCE;
      return Ecd;
    }

    public static double GetAlphaEff(
      IConcreteSection concreteSection, double gammaCE, double RH, double t0, double NEd, double M0Eqp_M0Ed_Ratio)
    {
      double Ec_eff = GetEcd_eff( concreteSection, gammaCE, RH, t0, NEd,  M0Eqp_M0Ed_Ratio );
      double elasticModulusSteel = GetEs(concreteSection);
      // This is the modular ratio with creep. Example: Es = 200000 over Ec_eff = 10000 gives 20.
      double alpha_e = elasticModulusSteel / Ec_eff;

      return alpha_e;
    }

    public static double GetAlpha(
      IConcreteSection concreteSection, double gammaCE )
    {
      double Ecd = GetEcd(concreteSection, gammaCE);
      double elasticModulusSteel = GetEs(concreteSection);
      double alpha_e = elasticModulusSteel / Ecd;

      return alpha_e;
    }

    /// <summary>
    /// Chooses between the creep-dependent ratio and the short-term ratio by
    /// slsSettings.IncludeCreepAndShringkage; RH and t0 come from the settings.
    /// </summary>
    public static double GetAlpha(
      IConcreteSection concreteSection, double gammaCE, SLSSettings slsSettings, double NEd, double M0Eqp_M0Ed_Ratio )
    {
      if (slsSettings.IncludeCreepAndShringkage)
      {
        return GetAlphaEff(concreteSection, gammaCE, slsSettings.RH, slsSettings.t0, NEd, M0Eqp_M0Ed_Ratio);
      }
      else
      {
        return GetAlpha(concreteSection, gammaCE);
      }
    }

    /// <summary>
    /// Returns one Es only when all longitudinal bars share exactly the same value. A null section,
    /// a null or empty bar list, or differing values give NaN. Example: bars with 200000 and 210000
    /// give two distinct values and therefore NaN.
    /// </summary>
    internal static double GetEs(IConcreteSection concreteSection)
    {
      if (concreteSection?.LongitudinalReinforcements == null ||
          concreteSection.LongitudinalReinforcements.Count == 0) return double.NaN;//exceptionbehaviour
      var elasticModuli =
        concreteSection.LongitudinalReinforcements.Select(item => item.Material.Es).ToList();
      var uniqueElasticModuli = elasticModuli.Distinct().ToList();
      if (uniqueElasticModuli.Count == 1) return uniqueElasticModuli.First();

      return double.NaN; // exceptionbehaviour
    }
  }
}
