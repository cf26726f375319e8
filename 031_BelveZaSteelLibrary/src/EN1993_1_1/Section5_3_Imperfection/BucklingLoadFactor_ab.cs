/*
 * Derives a buckling load factor for a group of beam sections from their critical load factor
 * alpha_cr. Each section gets a pure compression check. The most utilized one becomes the critical
 * section, and the inverse of its utilization is alpha_ult. Alpha_ult and alpha_cr give the
 * slenderness, which with the buckling curve's imperfection factor gives Phi and then Chi.
 * Alpha_buckling scales alpha_ult by Chi over GammaM1. Everything is computed once in the
 * constructor, so every result property is set as soon as the object exists.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection
{
    public class BucklingLoadFactor_ab
    {
        #region Constructors

        internal BucklingLoadFactor_ab(
            List<BeamSection> beamSections,
            double alpha_cr,
            double gammaM1,
            bool isSectionRotated)
        {
            this.BeamSections = beamSections;
            this.Alpha_Cr = alpha_cr;
            this.GammaM1 = gammaM1;
            this.IsSectionRotated = isSectionRotated;

            // Must stay after the assignments above, because the calculation reads BeamSections,
            // Alpha_Cr, GammaM1 and IsSectionRotated.
            this.Calcualte();
        }

        #endregion

        #region Properties

        public List<BeamSection> BeamSections { get; }
        public double Alpha_Cr { get; }
        public double GammaM1 { get; }
        public bool IsSectionRotated { get; }
        public BeamSection CriticalCrossSection { get; private set; }
        public Eq6_64_LambdaOp Lambda { get; private set; }
        public BucklingCurve BucklingCurve { get; private set; }
        public Eq6_49_Phi Eq6_49_Phi { get; private set; }
        public Eq6_49_Chi Eq6_49_Chi { get; private set; }
        public double Alpha_buckling { get; private set; }
        public double Alpha_ult { get; private set; }
        public double Alpha { get; private set; }

        #endregion

        #region Methods

        private void Calcualte()
        {
            List<ISteelCalculation> list = this.GetCompressionChecks();

            // Sorting ascending by inverse utilization puts the most utilized section first:
            // utilizations 0.4 and 0.8 give 2.5 and 1.25, so the 0.8 check is picked.
            ISteelCalculation criticalCrossSection = list.OrderBy(item => 1 / item.Utilization).First();

            this.CriticalCrossSection = criticalCrossSection.BeamSection;
            // Alpha_ult is the load multiplier at which the critical section reaches full
            // utilization, e.g. 1 / 0.8 = 1.25.
            this.Alpha_ult = 1 / criticalCrossSection.Utilization;

            this.Lambda = new Eq6_64_LambdaOp(this.Alpha_ult, this.Alpha_Cr);

            // An unrotated section takes its buckling curve about y-y and a rotated one about z-z;
            // both use the critical section's shape and material.
            if (this.IsSectionRotated == false)
                this.BucklingCurve = Table6_2_BucklingCurves.GetBucklingCurve(
                    this.CriticalCrossSection.Section,
                    BucklingAxis.y_y,
                    this.CriticalCrossSection.Material
                );
            else
                this.BucklingCurve = Table6_2_BucklingCurves.GetBucklingCurve(
                    this.CriticalCrossSection.Section,
                    BucklingAxis.z_z,
                    this.CriticalCrossSection.Material
                );

            this.Alpha = this.BucklingCurve.ImperfectionFactor_Table6_1;

            this.Eq6_49_Phi = new Eq6_49_Phi(this.Alpha, this.Lambda.LambdaOp);
            this.Eq6_49_Chi = new Eq6_49_Chi(this.Eq6_49_Phi.Phi, this.Lambda.LambdaOp);

            // Worked case: Alpha_ult 1.25, Chi 0.8 and GammaM1 1.0 give Alpha_buckling 1.0.
            this.Alpha_buckling = this.Alpha_ult * this.Eq6_49_Chi.Chi / this.GammaM1;
        }

        private List<ISteelCalculation> GetCompressionChecks()
        {
            List<ISteelCalculation> list = new List<ISteelCalculation>();

            foreach (BeamSection item in this.BeamSections)
            {
                switch (item.Classification)
                {
                    case CrossSectionClassification.Class1:
                    case CrossSectionClassification.Class2:
                    case CrossSectionClassification.Class3:
                        list.Add(new CS1010_Compression(item, 1.0));
                        break;

                    case CrossSectionClassification.Class4:
                        list.Add(new CS1011_Compression(item, 1.0));
                        break;

                    case CrossSectionClassification.Unknown:
                    default:
                        // An Unknown or unlisted class aborts the whole calculation, not just this
                        // section.
                        throw new Exception($"Unknown Section Class - {item.Classification}");
                }
            }

            // Reached only when BeamSections is empty, so the caller gets this message instead of
            // a failure from First().
            if (!list.Any())
                throw new Exception("There is no valid cross-section checks");

            return list;
        }

        #endregion
    }
}
