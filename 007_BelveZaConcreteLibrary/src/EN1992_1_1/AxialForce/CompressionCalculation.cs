/*
 * Checks a beam section's axial capacity in compression and in tension. CompressionCalculation and
 * TensionCalculation each validate their input and build a capacity equation when a concrete
 * section exists. Each then passes that NRd, with the applied NEd, into Eq_AxialForceUtilization,
 * and a shared extension sets the final Calculated, Utilization and ErrorMessage. Both capacity
 * equations pool longitudinal bars by rounded design yield strength and keep the per-group (As,
 * fyd) pairs. Compression is taken as negative NEd and tension as positive.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Text;

namespace BelveZa.Concrete.Library.EN1992_1_1.AxialForce
{
    public class CompressionCalculation : IConcreteCalculation
    {
        public CompressionCalculation(BeamSection beamSection, IConcreteDesignFactors designFactors)
        {
            BeamSection = beamSection;
            GammaC = designFactors.GammaC;
            GammaS = designFactors.GammaS;
            AlphaCC = designFactors.AlphaCC;

            // The validity result is recorded before the equations run. The equations are still
            // evaluated on invalid input whenever a section is present.
            ValidInput = CheckInput();

            // With no concrete section, NRd keeps its default 0, so the utilization below becomes
            // NaN instead of an exception.
            if (BeamSection.ConcreteSection != null)
            {
                Eq_NRdCompression = new(BeamSection.ConcreteSection, GammaC, GammaS, AlphaCC);
                NRd = Eq_NRdCompression.NRd;
            }

            // The Utilization set here is provisional; the shared call below replaces it.
            Eq_AxialForceUtilization = new(BeamSection.SectionalForce.NEd, NRd);
            Utilization = Eq_AxialForceUtilization.Utilization;

            (bool calculated, double utilization, string errorMessage) = this.GetCalculationParameters("Compression is not checked");
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = errorMessage;
        }

        public string Description { get; } = "Compression Capacity";
        public double Utilization { get; } = double.NaN;
        public bool Calculated { get; } = false;


        public virtual int EquationNo { get; } = 1010;
        public bool ValidInput { get; } = false;
        public BeamSection BeamSection { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public double AlphaCC { get; }

        public Eq_NRdCompression Eq_NRdCompression { get; }
        public double NRd { get; }

        public Eq_AxialForceUtilization Eq_AxialForceUtilization { get; }
        public string ErrorMessage { get; }

        /// <summary>
        /// Input is valid only with positive partial factors, a negative (compressive) NEd, a
        /// concrete section and a positive fck. An NEd of zero counts as invalid.
        /// </summary>
        private bool CheckInput()
        {
            if (GammaS <= 0) return false;
            if (GammaC <= 0) return false;
            if (BeamSection.SectionalForce.NEd >= 0) return false;
            if (BeamSection.ConcreteSection == null) return false;
            if (BeamSection.ConcreteSection.Material.fck <= 0) return false;

            return true;
        }
    }

    /// <summary>
    /// Shared by both axial checks. Abs(NEd) removes the sign, so a negative compressive force and
    /// a positive tensile one are divided alike.
    /// </summary>
    public class Eq_AxialForceUtilization
    {
        public string EquationLatexString { get; private set; } = @"\frac{N_{Ed}}{N_{Rd}}";

        public Eq_AxialForceUtilization(double NEd, double NRd)
        {
            this.NEd = NEd;
            this.NRd = NRd;
            Utilization = GetUtilization();
        }

        public double NEd { get; }
        public double NRd { get; }
        public double Utilization { get; }

        /// <summary>
        /// Lets other classes in this assembly replace the displayed formula text without changing
        /// the computed value.
        /// </summary>
        internal void SetEquationLatexString(string text) => EquationLatexString = text;

        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            StringBuilder sb = new();
            sb.Append(EquationLatexString);

            sb.Append($" = {Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}");

            return sb.ToString();
        }

        private double GetUtilization()
        {
            // A NaN or non-positive capacity yields NaN instead of infinity or a negative ratio.
            // Example: NEd = -1.5e6 and NRd = 3.0e6 give 0.5.
            if (!double.IsNaN(NRd) && NRd > 0)
            {
                double utilization = Math.Abs(NEd) / NRd;

                return utilization;
            }

            return double.NaN;
        }
    }

    /// <summary>
    /// Compression capacity is concrete over the full area Ac at fcd plus, for each steel group, As
    /// times the excess of fyd over fcd, as in the LaTeX form.
    /// </summary>
    public class Eq_NRdCompression
    {
        public string EquationLatexString { get; private set; } = @"N_{Rd} = A_{c} \cdot f_{cd} + A_{s} \cdot (f_{yd} - f_{cd})";

        public Eq_NRdCompression(Models.ConcreteSections.IConcreteSection concreteSection, double gammaC, double gammaS, double alphaCC)
        {
            ConcreteSection = concreteSection;
            GammaC = gammaC;
            GammaS = gammaS;

            // fcd must exist before the steel loop, which subtracts it from each group's fyd.
            Eq3_15_fcd = new(ConcreteSection.Material.fck, GammaC, alphaCC);

            // Bars are grouped by fyk / GammaS rounded to three decimals, so materials whose
            // design strengths agree after rounding share one (As, fyd) entry. For example, fyk =
            // 500e6 with GammaS = 1.15 gives fyd = 434782608.696.
            IEnumerable<IGrouping<double, LongitudinalReinforcement>> grouped = ConcreteSection.LongitudinalReinforcements.GroupBy(item => Math.Round(item.Material.fyk / GammaS, 3));
            CompressionRebarCapacities = [];

            double steelCapacity = 0;
            foreach (IGrouping<double, LongitudinalReinforcement> group in grouped)
            {
                double As = group.Sum(item => item.Rebar.As);
                double fyd = group.Key;
                double dfyd_fcd = Math.Max(fyd - Eq3_15_fcd.fcd, 0); //Negative reinforcement is not counted!

                steelCapacity += As * dfyd_fcd;

                CompressionRebarCapacities.Add((As, fyd));
            }

            // Example: Ac = 0.09 and fcd = 20e6 give 1.8e6, and one group with As = 0.0012 and fyd
            // = 434.78e6 adds 0.0012 * 414.78e6 = 0.498e6, so NRd is about 2.298e6. With no bars,
            // NRd is Ac * fcd alone.
            NRd = ConcreteSection.Ac * Eq3_15_fcd.fcd + steelCapacity;
        }


        public Models.ConcreteSections.IConcreteSection ConcreteSection { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public Eq3_15_fcd Eq3_15_fcd { get; }
        public double NRd { get; }
        /// <summary>
        /// Holds each group's fyd itself, not the fyd - fcd used in NRd.
        /// </summary>
        public List<(double As, double fyd)> CompressionRebarCapacities { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter = null)
        {
            StringBuilder sb = new();
            sb.Append(EquationLatexString);
            // Without a converter, the raw value is shown.
            sb.Append(" = " + (unitConverter != null ? unitConverter.GetDisplayString(NRd) : NRd.ToString()));

            return sb.ToString();
        }
    }

    /// <summary>
    /// Tension capacity from steel alone: the sum of As * fyd over the same fyd grouping used in
    /// compression. Concrete is not counted.
    /// </summary>
    public class Eq_NRdTension
    {
        public string EquationLatexString { get; private set; } = @"N_{Rd} = A_{s} \cdot f_{yd}";

        public Eq_NRdTension(Models.ConcreteSections.IConcreteSection concreteSection, double gammaS)
        {
            ConcreteSection = concreteSection;
            GammaS = gammaS;

            IEnumerable<IGrouping<double, LongitudinalReinforcement>> grouped = ConcreteSection.LongitudinalReinforcements.GroupBy(item => Math.Round(item.Material.fyk / GammaS, 3));
            TensionCapacities = [];

            // With no longitudinal bars NRd stays 0, which the utilization equation turns into
            // NaN.
            NRd = 0;
            foreach (IGrouping<double, LongitudinalReinforcement> group in grouped)
            {
                double As = group.Sum(item => item.Rebar.As);
                double fyd = group.Key;

                NRd += As * fyd;

                TensionCapacities.Add((As, fyd));
            }
        }

        public Models.ConcreteSections.IConcreteSection ConcreteSection { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public double NRd { get; }
        public List<(double As, double fyd)> TensionCapacities { get; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter = null)
        {
            StringBuilder sb = new();
            sb.Append(EquationLatexString);
            sb.Append(" = " + (unitConverter != null ? unitConverter.GetDisplayString(NRd) : NRd.ToString()));

            return sb.ToString();
        }
    }

    /// <summary>
    /// Tension check built the same way as CompressionCalculation, but with only GammaS and a
    /// steel-only capacity.
    /// </summary>
    public class TensionCalculation : IConcreteCalculation
    {
        public TensionCalculation(BeamSection beamSection, double gammaS)
        {
            BeamSection = beamSection;
            GammaS = gammaS;

            ValidInput = CheckInput();

            if (BeamSection.ConcreteSection != null)
            {
                Eq_NRdTension = new(BeamSection.ConcreteSection, GammaS);
                NRd = Eq_NRdTension.NRd;
            }

            Eq_AxialForceUtilization = new(BeamSection.SectionalForce.NEd, NRd);
            Utilization = Eq_AxialForceUtilization.Utilization;

            (bool calculated, double utilization, string errorMessage) = this.GetCalculationParameters("Tension is not checked");
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = errorMessage;
        }

        public string Description { get; } = "Tension Capacity";
        public double Utilization { get; } = double.NaN;
        public bool Calculated { get; } = false;


        public virtual int EquationNo { get; } = 1000;
        public bool ValidInput { get; } = false;
        public BeamSection BeamSection { get; }
        public double GammaS { get; }

        public Eq_NRdTension Eq_NRdTension { get; }
        public double NRd { get; }

        public Eq_AxialForceUtilization Eq_AxialForceUtilization { get; }
        public string ErrorMessage { get; }

        /// <summary>
        /// Valid input needs a positive GammaS, a positive (tensile) NEd and a concrete section.
        /// Concrete strength is not checked because this capacity ignores concrete.
        /// </summary>
        private bool CheckInput()
        {
            if (GammaS <= 0) return false;
            if (BeamSection.SectionalForce.NEd <= 0) return false;
            if (BeamSection.ConcreteSection == null) return false;

            return true;
        }
    }
}
