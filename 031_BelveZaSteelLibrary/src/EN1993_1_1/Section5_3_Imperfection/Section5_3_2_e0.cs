/*
 * Computes the equivalent bow imperfection e0 of one beam section about one axis, plus a stability
 * utilization. The constructor runs everything in order: NRk and MRk from the Table 6.7 helpers,
 * then alphaUltk from a cross-section compression check, then slenderness through Eq6_64_LambdaOp.
 * From that slenderness it derives the buckling curve, phi, chi and e0, and finally the Eq 6.63
 * utilization. When alpha_cr exceeds 10 all of this is skipped: e0 stays 0, Lambda stays null and
 * Utilization is 0. The factory methods fix the axis, and the LaTeX methods strip "op" markers
 * from the reused slenderness and utilization strings.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Material.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection
{
    public class Section5_3_2_e0 : ISectionCalculator
    {
        public static Section5_3_2_e0 GetStrongAxisCalculator(BeamSection beamSection, SteelMaterial material, double alhapa_cr, double gammaM1)
        {
            return new Section5_3_2_e0(beamSection, material, alhapa_cr, gammaM1, BucklingAxis.y_y);
        }

        public static Section5_3_2_e0 GetWeakAxisCalculator(BeamSection beamSection, SteelMaterial material, double alhapa_cr, double gammaM1)
        {
            return new Section5_3_2_e0(beamSection, material, alhapa_cr, gammaM1, BucklingAxis.z_z);
        }

        /// <summary>
        /// Set true only when Utilization is not NaN, which includes the alpha_cr &gt; 10 case
        /// where it is 0.
        /// </summary>
        public bool Calculated { get; private protected set; } = false;

        public string Description { get; } = "In-Plane Buckling – Imperfections for Global Analysis of Frames (EN 1993-1-1 5.3.2)";

        public string SectionNo { get; } = "5.3.2";

        /// <summary>
        /// Stays NaN when alpha_cr &gt; 10, because CalculateWithAlpha returns before setting it.
        /// </summary>
        public double NRk { get; private protected set; } = double.NaN;

        public double MRk { get; private protected set; } = double.NaN;

        public string EquationNo { get; } = "Eq. 5.10";

        /// <summary>
        /// Runs no calculation, so NRk and MRk stay NaN and Lambda stays null.
        /// </summary>
        public Section5_3_2_e0()
        {
        }

        internal Section5_3_2_e0(BeamSection beamSection, SteelMaterial material, double alhapa_cr, double gammaM1, BucklingAxis bucklingAxis)
        {
            BeamSection = beamSection;
            Material = material;
            AlphaCr = alhapa_cr;
            Fy = BeamSection.Fy;
            GammaM1 = gammaM1;
            BucklingAxis = bucklingAxis;

            CalculateWithAlpha(alhapa_cr);

            // Above 10 no stability check is built; the branch mirrors the early return in
            // CalculateWithAlpha.
            if (alhapa_cr > 10)
            {
                Utilization = 0;
            }
            else
            {
                // Chi is 1 when slenderness is at or below 0.2 and no chi object was built.
                Eq6_63_GMUtilization = new Eq6_63_GMUtilization(Eq6_49_Chi?.Chi ?? 1.0, AlphaUltk, GammaM1);
                Utilization = Eq6_63_GMUtilization.Utilization;
            }
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }

        public double GammaM1 { get; }
        public double Fy { get; private protected set; }

        public double AlphaCr{ get;private protected set; }
        private protected virtual BucklingAxis BucklingAxis { get; set; }
        private BeamSection BeamSection { get; }
        private SteelMaterial Material { get; }
        public double e0 { get; private protected set; }
        public double AlphaUltk { get; private protected set; }
        public Enums.BucklingCurve BucklingCurve { get; private set; }
        public virtual Eq6_63_GMUtilization Eq6_63_GMUtilization { get; private protected set; }
        public Eq6_49_Chi Eq6_49_Chi { get; private set; }
        public Eq6_49_Phi Eq6_49_Phi { get; private set; }
        public virtual Eq6_64_LambdaOp Lambda { get; private protected set; }
        public double Alpha { get; private protected set; }
        public virtual double Utilization { get; }

        /// <summary>
        /// Picks the y or z moment symbol from BucklingAxis and appends e0 formatted by the
        /// geometry converter.
        /// </summary>
        public virtual string GetEquationLatexStringWithResults(IUnitConverter<Lenght> geometryConverter)
        {
            if (BucklingAxis == BucklingAxis.y_y)   
                return "e_{0} = \\alpha (\\overline{\\lambda} - 0.2) \\frac{M_{y,Rk}}{N_{Rk}} \\frac{1 - \\chi  \\overline{\\lambda}^2 / \\gamma_{M1}}{1 - \\chi \\overline{\\lambda}^2} = "
                + geometryConverter.GetDisplayString(e0);
            else
                return "e_{0} = \\alpha (\\overline{\\lambda} - 0.2) \\frac{M_{z,Rk}}{N_{Rk}} \\frac{1 - \\chi  \\overline{\\lambda}^2 / \\gamma_{M1}}{1 - \\chi \\overline{\\lambda}^2} = "
                + geometryConverter.GetDisplayString(e0);
        }

        /// <summary>
        /// ",op" is removed before "op", so a subscript such as "y,op" becomes "y" rather than
        /// "y,".
        /// </summary>
        public virtual string GetLambdaEquationLatexStringWithResults()
        {
            string results = Lambda
                .GetEquationLatexStringWithResults()
                .Replace(",op", "")
                .Replace("op", "");
            return results;
        }

        public virtual string GetStabilityCheckEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            string results = Eq6_63_GMUtilization.GetEquationLatexStringWithResults(unitConverter)
                .Replace(@"\chi_{op}", @"\chi");
            return results;
        }

        /// <summary>
        /// Returns null when the calculation was skipped, either because alpha_cr &gt; 10 or
        /// because the parameterless constructor was used.
        /// </summary>
        public virtual double? GetLambda()
        {
            if (Lambda == null)
                return null;
            else
                return Lambda.LambdaOp;
        }

        /// <summary>
        /// Order matters: NRk and MRk are set first, GetLambdaCalculator then sets AlphaUltk as a
        /// side effect, and e0 comes last. At a slenderness of 0.2 or less, e0 is 0 and
        /// BucklingCurve, Eq6_49_Phi and Eq6_49_Chi are left unset.
        /// </summary>
        private protected virtual void CalculateWithAlpha(double alhapa_cr)
        {
            if (AlphaCr > 10)
                return;
            NRk = Table6_7ForNRk_MRk_DeltaMEd.GetNRk(BeamSection.Classification, BeamSection.Fy, BeamSection.Section.A, BeamSection.Aeff);
            if (BucklingAxis == BucklingAxis.y_y)
                MRk = Table6_7ForNRk_MRk_DeltaMEd.GetMiRk(BeamSection.Classification, BeamSection.Fy, BeamSection.Section.Wpl_Y, BeamSection.Section.Welmin_Y, BeamSection.Weffmin_Y);
            else if (BucklingAxis == BucklingAxis.z_z)
                MRk = Table6_7ForNRk_MRk_DeltaMEd.GetMiRk(BeamSection.Classification, BeamSection.Fy, BeamSection.Section.Wpl_Z, BeamSection.Section.Welmin_Z, BeamSection.Weffmin_Z);
            else throw new Exception($"Buckling axis {BucklingAxis} is not set");

            Lambda = GetLambdaCalculator(alhapa_cr);

            double lambda0 = Lambda.LambdaOp;

            if (lambda0 <= 0.2)
            {
                e0 = 0;
            }
            else
            {
                BucklingCurve = Table6_2_BucklingCurves.GetBucklingCurve(BeamSection.Section, BucklingAxis, Material);

                Alpha = BucklingCurve.ImperfectionFactor_Table6_1;
                Eq6_49_Phi = new Eq6_49_Phi(Alpha, lambda0);
                double phi = Eq6_49_Phi.Phi;
                Eq6_49_Chi = new Eq6_49_Chi(phi, lambda0);
                double chi = Eq6_49_Chi.Chi;


                if (double.IsNaN(MRk) || double.IsNaN(NRk))
                    throw new Exception("Characteristic resistance is NaN");
                // For example, Alpha=0.34, lambda0=1.0, chi=0.6, GammaM1=1.1 and MRk/NRk=0.1 give
                // 0.34·0.8·0.1·(1 - 0.545)/0.4 = 0.0309; with GammaM1=1 the last fraction is
                // exactly 1.
                e0 = Alpha * (lambda0 - 0.2) * MRk / NRk * (1 - chi * Math.Pow(lambda0, 2) / GammaM1) / (1 - chi * Math.Pow(lambda0, 2));
            }

        }

        /// <summary>
        /// Computes AlphaUltk first, because the slenderness object is built from AlphaUltk and
        /// alpha_cr.
        /// </summary>
        private protected virtual Eq6_64_LambdaOp GetLambdaCalculator(double alpoha_cr)
        {
            AlphaUltk = getAlphaUltk();

            return new Eq6_64_LambdaOp(AlphaUltk, alpoha_cr);
        }


        /// <summary>
        /// alphaUltk is the inverse of the largest check utilization; e.g. 0.5 gives 2.0. A zero or
        /// NaN maximum returns NaN.
        /// </summary>
        private double getAlphaUltk()
        {
            List<ISteelCalculation> checks = GetCompressionChecks().ToList();
            double max = checks.Max(item => item.Utilization);

            if (!double.IsNaN(max) && max > 0)
            {
                double alphaUltK = 1 / max;
                return alphaUltK;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Chooses a single compression check by section class: CS1010 for Class 1 to 3 and CS1011
        /// for Class 4. Unknown and any other class throw.
        /// </summary>
        private protected virtual List<ISteelCalculation> GetCompressionChecks()
        {
            List<ISteelCalculation> calculations = new List<ISteelCalculation>();
            switch (BeamSection.Classification)
            {
                case Enums.CrossSectionClassification.Class1:
                case Enums.CrossSectionClassification.Class2:
                case Enums.CrossSectionClassification.Class3:
                    calculations.Add(new Section6_2_CrossSection.Checker.Compression.CS1010_Compression(BeamSection, 1));
                    break;
                case Enums.CrossSectionClassification.Class4:
                    calculations.Add(new Section6_2_CrossSection.Checker.Compression.CS1011_Compression(BeamSection, 1));
                    break;
                case Enums.CrossSectionClassification.Unknown:
                default:
                    throw new Exception($"Unknown Section Class - {BeamSection.Classification}");
            }
            if (!calculations.Any())
                throw new Exception("There is no valid cross-section checks");
            return calculations;
        }
    }
}
