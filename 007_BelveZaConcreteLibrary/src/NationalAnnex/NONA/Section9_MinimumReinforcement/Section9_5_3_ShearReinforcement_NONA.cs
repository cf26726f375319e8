/*
 * Sets the Norwegian maximum spacing of column transverse reinforcement. The base spacing is the
 * smallest of three limits: 15 longitudinal-bar diameters, the section dimension, and 0.4 m.
 * Within the column this is reduced to 0.6 of that value when the steel ratio or the concrete
 * strength is high. At the edge the 0.6 reduction always applies. The reduction flag is recomputed
 * on each access.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.Section9_MinimumReinforcement
{
    public class Section9_5_3_ShearReinforcement_NONA : EN1992_1_1.Section9_MinimumReinforcement.Section9_5_3_ShearReinforcement
    {
        internal Section9_5_3_ShearReinforcement_NONA(IConcreteSection concreteSection) : base(concreteSection)
        {
        }

        public bool IsReducedAccNA => GetIsReducedAccNA();

        protected override double GetScl_tMax()
        {
            double s = GetScl_tMaxUnreduced();

            // 9.5(3)N
            // Reduced to 0.6 times the value if more than 0.04 Ac or fck >= 55 MPa (NA)
            if (GetIsReducedAccNA())
            {
                // For example, a 0.24 m spacing becomes 0.144 m.
                s = 0.6 * s;
            }

            return s;
        }

        protected override double GetScl_tMaxAtEdge()
        {
            // The 0.6 factor applies here regardless of the steel ratio or fck.
            return 0.6 * GetScl_tMaxUnreduced();
        }

        private double GetScl_tMaxUnreduced()
        {
            // With an empty rebar list the smallest diameter is taken as zero.
            double dbL_Min = ConcreteSection.LongitudinalReinforcements.Select(item => item.Rebar.GetActualDiameter()).DefaultIfEmpty(0).Min();
            double v1 = 15 * dbL_Min;
            // For rectangles the smaller side is used, and for circles the diameter. Any other
            // section type throws.
            double v2 = ConcreteSection is RectangularConcreteSection s ? Math.Min(s.Width, s.Height) :
                        ConcreteSection is CircularConcreteSection c ? c.Diameter : throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
            double v3 = 0.4;
            // For example, 16 mm bars give 0.24 and a 0.3 × 0.5 section gives 0.3; against 0.4 m,
            // the limit is 0.24.
            double s_Max = new List<double> { v1, v2, v3 }.Min();
            return s_Max;
        }

        private bool GetIsReducedAccNA()
        {
            double sumAsLongit = ConcreteSection.LongitudinalReinforcements.Sum(item => item.Rebar.As);
            // The limit is strictly greater than 4 %, so exactly 4 % of Ac does not trigger the
            // reduction.
            bool e1 = sumAsLongit > 0.04 * ConcreteSection.Ac;
            // fck is in Pa, and the tiny offset lets a 55 MPa value stored as slightly below 55e6
            // still count.
            bool e2 = ConcreteSection.Material.fck >= 54.999999999999e6;

            return e1 || e2;
        }
    }
}
