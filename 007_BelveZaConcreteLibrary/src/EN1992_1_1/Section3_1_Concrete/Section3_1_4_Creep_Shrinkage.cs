/*
 * Computes the final shrinkage strain and a stress-dependent creep coefficient for a concrete
 * section. The shrinkage class does all its work in the constructor, chaining equation objects in
 * a fixed order. First it gets notional size h0 from area and perimeter, then kh from the table,
 * then the basic drying strain from fcm, humidity and cement class. The drying and autogenous
 * parts are then summed into Epsilon_cs. Each intermediate equation object stays exposed as a
 * property for reporting. The creep helper amplifies the Annex B final creep coefficient when
 * compressive stress exceeds 0.45 fck.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete
{
    #region Section 3.1.4 - CREEP AND SHRINKAGE STRAINS

    public class Section3_1_4_ShrinkageStrain
    {
        public Section3_1_4_ShrinkageStrain(IConcreteSection concreteSection,
                                            double RH)
        {
            this.ConcreteSection = concreteSection;
            this.fck = concreteSection.Material.fck;
            this.fcm = concreteSection.Material.fcm;
            this.RH = RH;
            this.CementClass = concreteSection.Material.CementClass;

            // 3_1_4_2.1 h0
            Eq_h0 = new Eq_h0(ConcreteSection.Ac, ConcreteSection.u);
            // Ac and u must use consistent units. A negative h0 makes the kh lookup below throw.
            h0 = Eq_h0.h0;

            // Table 3_3 kh
            kh = Table3_3_Kh.GetKh(h0);

            EqB_12_Beta_RH = new AnnexB_CreepAndShrinkage.EqB_12_Beta_RH(RH);
            EqB_11_Epsilon_cd0 = new AnnexB_CreepAndShrinkage.EqB_11_Epsilon_cd0(fcm, EqB_12_Beta_RH.BetaRH, CementClass);

            // Positive infinity makes the drying factor exactly 1. It also makes the autogenous
            // factor 1 - exp(-inf) = 1, so Epsilon_cs is the long-term value, not one at a finite
            // age.
            Eq3_10_Beta_ds_t_ts = new Eq3_10_Beta_ds_t_ts(double.PositiveInfinity, h0);
            Eq3_12_Epsilon_Ca_Inf = new Eq3_12_Epsilon_ca_inf(fck);
            Eq3_13_Beta_as_t = new Eq3_13_Beta_as_t(double.PositiveInfinity);
            Eq3_11_Epsilon_ca = new Eq3_11_Epsilon_ca(Eq3_13_Beta_as_t.Beta_as_t, Eq3_12_Epsilon_Ca_Inf.Epsilon_ca_inf);
            // With the time factor at 1, the drying strain reduces to kh times epsilon_cd0.
            Eq3_9_Epsilon_cd = new Eq3_9_Epsilon_cd(EqB_11_Epsilon_cd0.Epsilon_cd0, Eq3_10_Beta_ds_t_ts.Beta_ds_t_ts, kh);
            Eq3_8_Epsilon_cs = new Eq3_8_Epsilon_cs(Eq3_9_Epsilon_cd.Epsilon_cd_t, Eq3_11_Epsilon_ca.Epsilon_ca_t);
            this.Epsilon_cs = Eq3_8_Epsilon_cs.Epsilon_cs;
        }

        /// <summary>
        /// This initializer runs before the constructor body, so the table already exists when the
        /// constructor calls GetKh.
        /// </summary>
        public Table3_3_kh Table3_3_Kh { get; } = new Table3_3_kh();

        public IConcreteSection ConcreteSection { get; }
        public double RH { get; }
        public double fck { get; }
        public double fcm { get; }
        public CementClass CementClass { get; }

        public double h0 { get; }
        public double kh { get; }
        public double Epsilon_cs { get; }

        public Eq3_8_Epsilon_cs Eq3_8_Epsilon_cs { get; }
        public Eq3_9_Epsilon_cd Eq3_9_Epsilon_cd { get; }
        public Eq3_10_Beta_ds_t_ts Eq3_10_Beta_ds_t_ts { get; }
        public Eq3_11_Epsilon_ca Eq3_11_Epsilon_ca { get; }
        public Eq3_12_Epsilon_ca_inf Eq3_12_Epsilon_Ca_Inf { get; }
        public Eq3_13_Beta_as_t Eq3_13_Beta_as_t { get; }
        public AnnexB_CreepAndShrinkage.EqB_11_Epsilon_cd0 EqB_11_Epsilon_cd0 { get; }
        public AnnexB_CreepAndShrinkage.EqB_12_Beta_RH EqB_12_Beta_RH { get; }
        public Eq_h0 Eq_h0 { get; }
    }

    public static class Section3_1_4_Creep
    {
        public static double Eq3_7_NonLinearCreepCoefficient(IConcreteSection concreteSection,
                                                             double RH,
                                                             double t0,
                                                             double fck,
                                                             double sigmaC)
        {
            // Stress ratio, so sigmaC and fck must be in the same unit.
            double kSigma = sigmaC / fck;
            var annexB = new AnnexB_CreepAndShrinkage.AnnexB(concreteSection, RH, t0);
            double phi_inf_t0 = annexB.phi_inf_t0;

            // Above 0.45 the coefficient grows exponentially. For example, kSigma 0.6 gives phi
            // times exp(0.225), about 1.25 phi.
            if (kSigma > 0.45)
            {
                double phi_k_sigma_t0 = phi_inf_t0 * Math.Exp(1.5 * (kSigma - 0.45));
                return phi_k_sigma_t0;
            }
            else
            {
                // At or below 0.45 the linear coefficient is returned unchanged.
                double phi_k_sigma_t0 = phi_inf_t0; // - 5.8.4.(2);
                return phi_k_sigma_t0;
            }
        }

        public static double Eq3_7_NonLinearCreepCoefficient(IConcreteSection concreteSection,
                                                             double RH,
                                                             double t0,
                                                             double NEd)
        {
            double fck = concreteSection.Material.fck;
            double sigmaC = 0;
            // Only negative NEd counts as compression. Zero or tension leaves sigmaC at 0, so the
            // result is the unmodified coefficient.
            if (NEd < 0)
            {
                // Mean compressive stress over the gross area Ac.
                sigmaC = Math.Abs(NEd) / concreteSection.Ac;
            }

            return Eq3_7_NonLinearCreepCoefficient(concreteSection, RH, t0, fck, sigmaC);
        }
    }
    #endregion
}
