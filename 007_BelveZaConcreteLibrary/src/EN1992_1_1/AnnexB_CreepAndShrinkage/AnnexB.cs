/*
 * Computes the final creep coefficient of a concrete section loaded at age t0 under relative
 * humidity RH by chaining the Annex B equation objects. The constructor builds each equation from
 * the section's fcm, Ac and u, and from the results of equations built before it, so the build
 * order carries the data. The last equation, EqB_1, yields phi_inf_t0. Every result is fixed at
 * construction.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage
{
    public class AnnexB
    {
        public AnnexB(IConcreteSection concreteSection, double RH, double t0)
        {
            ConcreteSection = concreteSection;
            this.RH = RH;
            this.t0 = t0;

            EqB_4 = new(ConcreteSection.Material.fcm);
            EqB_5 = new(this.t0);
            EqB_6 = new(ConcreteSection.Ac, ConcreteSection.u);
            EqB_8c = new(ConcreteSection.Material.fcm);
            EqB_12 = new(this.RH);
            // EqB_8ab and EqB_3Ab read h0 and the alpha factors, so EqB_6 and EqB_8c must be built
            // before them.
            EqB_8ab = new(ConcreteSection.Material.fcm, this.RH, EqB_6.h0, EqB_8c.alpha3);
            EqB_11 = new(ConcreteSection.Material.fcm, EqB_12.BetaRH, ConcreteSection.Material.CementClass);
            // t is set by its property initializer, which runs before this constructor body, so
            // EqB_7 already receives positive infinity here.
            EqB_7 = new(t, this.t0, EqB_8ab.Beta_H);
            EqB_3Ab = new(ConcreteSection.Material.fcm, this.RH, EqB_6.h0, EqB_8c.alpha1, EqB_8c.alpha2);
            EqB_2 = new(EqB_3Ab.Phi_RH, EqB_4.Beta_fcm, EqB_5.Beta_t0);
            EqB_1 = new(EqB_2.phi_0, EqB_7.Beta_c_t_t0);

            phi_inf_t0 = EqB_1.phi_t_t0;
        }

        public IConcreteSection ConcreteSection { get; }
        public double RH { get; }
        public double t0 { get; }

        public double t { get; } = double.PositiveInfinity;

        public double phi_inf_t0 { get; }
        public EqB_1_CreepCoefficient EqB_1 { get; }
        public EqB_2_Phi_0 EqB_2 { get; }
        public EqB_3ab_Phi_RH EqB_3Ab { get; }
        public EqB_4_beta_fcm EqB_4 { get; }
        public EqB_5_Beta_t0 EqB_5 { get; }
        public EqB_6_h0 EqB_6 { get; }
        public EqB_7_Beta_c_t_t0 EqB_7 { get; }
        public EqB_8ab_Beta_H EqB_8ab { get; }
        public EqB_8c_Alpha EqB_8c { get; }
        public EqB_11_Epsilon_cd0 EqB_11 { get; }
        public EqB_12_Beta_RH EqB_12 { get; }
    }
}
