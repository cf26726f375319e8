/*
 * Describes a concrete grade from its characteristic strength fck plus cement, aggregate and size
 * settings. The constructor validates fck first and then fills every derived strength, stiffness
 * and strain value from Table3_1_ConcreteParameters. These values are fixed at construction and
 * depend only on fck. Clone rebuilds through the same constructor.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models.Material
{
    public class ConcreteMaterial
    {
        public ConcreteMaterial(string name, double fck, CementClass cementClass = CementClass.ClassN, double dg = 0.032, ConcreteAggregates aggregates = ConcreteAggregates.Siliceous, bool meetsCoarseAggregateCriteria = false)
        {
            Name = name;
            this.fck = fck;
            CementClass = cementClass;
            this.dg = dg;
            this.Aggregate = aggregates;
            MeetsCoarseAggregateCriteria = meetsCoarseAggregateCriteria;

            // Validation must come before the table lookups, so an out-of-range fck throws
            // ArgumentException before any lookup runs.
            CheckInput();

            fcm = Table3_1_ConcreteParameters.Get_fcm(fck);
            fctm = Table3_1_ConcreteParameters.Get_fctm(fck);
            fctk005 = Table3_1_ConcreteParameters.Get_fctk005(fck);
            // Ecm is looked up from fcm, not fck, so fcm must be assigned first.
            Ecm = Table3_1_ConcreteParameters.Get_Ecm(fcm);

            Epsilon_c1 = Table3_1_ConcreteParameters.GetEpsilon_C1(fck);
            Epsilon_cu1 = Table3_1_ConcreteParameters.GetEpsilon_Cu1(fck);

            Epsilon_c2 = Table3_1_ConcreteParameters.GetEpsilon_C2(fck);
            Epsilon_cu2 = Table3_1_ConcreteParameters.GetEpsilon_Cu2(fck);
            n = Table3_1_ConcreteParameters.Get_n(fck);

            Epsilon_c3 = Table3_1_ConcreteParameters.GetEpsilon_C3(fck);
            Epsilon_cu3 = Table3_1_ConcreteParameters.GetEpsilon_Cu3(fck);
        }

        public string Name { get; }
        public double fck { get; private set; }
        public double fcm { get; private set; }
        public double fctm { get; private set; }
        public double fctk005 { get; private set; }
        public double Ecm { get; private set; }

        public double Epsilon_c1 { get; private set; }
        public double Epsilon_cu1 { get; private set; }

        public double Epsilon_c2 { get; private set; }
        public double Epsilon_cu2 { get; private set; }
        public double n { get; private set; }

        public double Epsilon_c3 { get; private set; }
        public double Epsilon_cu3 { get; private set; }

        public CementClass CementClass { get; }

        /// <summary>
        /// These three stay publicly settable, but no derived value above reads them; changing them
        /// later does not alter fcm, Ecm or the strains.
        /// </summary>
        public double dg { get; set; }
        public ConcreteAggregates Aggregate { get; set; }

        public bool MeetsCoarseAggregateCriteria { get; set; }

        private void CheckInput()
        {
            const double minimum = 0.0;
            const double maximum = 9e7;

            // NaN fails every comparison, so the explicit IsNaN check is what rejects it; accepted
            // values are above zero, up to and including 9e7.
            if (fck <= minimum || fck > maximum || double.IsNaN(fck))
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        internal ConcreteMaterial Clone()
        {

            // Uses the current property values, so later changes to dg, Aggregate or the
            // coarse-aggregate flag carry over, and fck is validated again.
            return new ConcreteMaterial(Name, fck, CementClass, dg, Aggregate, MeetsCoarseAggregateCriteria);
        }
    }
}
