/*
 * Holds equation objects for shrinkage, design strengths and the rectangular stress-block factors.
 * Each class takes its inputs in the constructor, validates some of them, and computes its result
 * once. Inputs and result are exposed as read-only properties, along with an equation number and,
 * in several classes, a LaTeX string for reports. Stresses are handled in Pa, and fck is converted
 * to MPa inside formulas written in MPa. The two interfaces choose the lambda or eta variant by
 * fck range: up to 50 MPa, or above 50 up to 90 MPa.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete
{
    #region Section 3.1.4 - CREEP AND SHRINKAGE STRAINS

    /// <summary>
    /// Total shrinkage as the sum of drying and autogenous strain.
    /// </summary>
    public class Eq3_8_Epsilon_cs
    {
        public string EquationLatexString => "\\varepsilon_{cs}(t) = \\varepsilon_{cd}(t) + \\varepsilon_{ca}(t)";
        public string EquationNo => "Eq. 3.8";

        public Eq3_8_Epsilon_cs(double epsilon_cd, double epsilon_ca_t)
        {
            Epsilon_cd = epsilon_cd;
            Epsilon_ca_t = epsilon_ca_t;

            Epsilon_cs = Epsilon_cd + Epsilon_ca_t;
        }

        public double Epsilon_cd { get; }
        public double Epsilon_ca_t { get; }
        public double Epsilon_cs { get; }

        /// <summary>
        /// Only the final total is appended, not the substituted terms.
        /// </summary>
        public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(Epsilon_cs, true);
        }
    }

    public class Eq3_9_Epsilon_cd
    {
        public string EquationNo => "Eq. 3.9";

        public Eq3_9_Epsilon_cd(double epsilon_cd0, double beta_ds_t_ts, double kh)
        {
            Epsilon_cd0 = epsilon_cd0;
            Beta_ds_t_ts = beta_ds_t_ts;
            this.kh = kh;
            // Drying strain at time t is the time factor times kh times the basic drying strain.
            Epsilon_cd_t = Beta_ds_t_ts * this.kh * epsilon_cd0;
        }

        public double Epsilon_cd0 { get; }
        public double Beta_ds_t_ts { get; }
        public double kh { get; }
        public double Epsilon_cd_t { get; }
    }

    /// <summary>
    /// Notional size is 2·Ac/u. For example, a 0.3 by 0.5 section exposed all round has Ac 0.15 and
    /// u 1.6, giving h0 0.1875.
    /// </summary>
    public class Eq_h0
    {
        public Eq_h0(double Ac, double u)
        {
            this.Ac = Ac;
            this.u = u;

            h0 = 2 * this.Ac / u;
        }

        public double Ac { get; }
        public double u { get; }
        public double h0 { get; }
    }

    public class Eq3_10_Beta_ds_t_ts
    {
        public Eq3_10_Beta_ds_t_ts(double delta_t, double h0)
        {
            Delta_t = delta_t;
            this.h0 = h0;

            // Infinite time returns exactly 1, because the general formula would give infinity
            // over infinity, which is NaN.
            if (double.IsPositiveInfinity(Delta_t))
            {
                Beta_ds_t_ts = 1;
            }
            else
            {
                // For example, delta_t 100 and h0 100 give 100 / (100 + 0.04·1000) = 100/140,
                // about 0.714.
                Beta_ds_t_ts = Delta_t / (Delta_t + 0.04 * Math.Sqrt(Math.Pow(this.h0, 3)));
            }
        }

        public string EquationNo => "Eq. 3.10";
        public double Delta_t { get; }
        public double h0 { get; }
        public double Beta_ds_t_ts { get; }
    }

    public class Eq3_11_Epsilon_ca
    {
        public Eq3_11_Epsilon_ca(double beta_as_t, double epsilon_ca_inf)
        {
            Beta_as_t = beta_as_t;
            Epsilon_ca_inf = epsilon_ca_inf;

            // Autogenous strain at time t is its final value scaled by the time factor.
            Epsilon_ca_t = Beta_as_t * Epsilon_ca_inf;
        }

        public string EquationNo => "Eq. 3.11";
        public double Beta_as_t { get; }
        public double Epsilon_ca_inf { get; }
        public double Epsilon_ca_t { get; }
    }

    public class Eq3_12_Epsilon_ca_inf
    {
        public Eq3_12_Epsilon_ca_inf(double fck)
        {
            this.fck = fck;

            // fck arrives in Pa and is converted to MPa. For example, 30e6 becomes 30 and gives
            // 2.5·20·1e-6 = 5e-5. Any fck below 10 MPa gives a negative strain.
            double fck_tmp = this.fck / Math.Pow(10, 6);

            Epsilon_ca_inf = 2.5 * (fck_tmp - 10) * Math.Pow(10, -6);
        }

        public string EquationNo => "Eq. 3.12";
        public double fck { get; }
        public double Epsilon_ca_inf { get; }
    }

    public class Eq3_13_Beta_as_t
    {
        public Eq3_13_Beta_as_t(double t)
        {
            this.t = t;
            // t is not validated. A negative t gives NaN from the square root, and infinity gives
            // 1.
            Beta_as_t = 1 - Math.Exp(-0.2 * Math.Pow(t, 0.5));
        }

        public string EquationNo => "Eq. 3.13";
        public double t { get; }
        public double Beta_as_t { get; }
    }

    /// <summary>
    /// Design compressive strength.
    /// </summary>
    public class Eq3_15_fcd
    {
        public string EquationNo => "Eq. 3.15";
        public string EquationLatexString => "f_{cd} = \\alpha_{cc} \\cdot f_{ck} / \\gamma_{C}";

        /// <param name="fck">Concrete compressive strength.</param>
        /// <param name="alpha_cc">Loading on compressive strength of concrete.</param>
        public Eq3_15_fcd(double fck, double gamma_C, double? alpha_cc = null)
        {
            this.fck = fck;
            Gamma_C = gamma_C;
            // A null argument keeps the default of 1 from the property initializer.
            if (alpha_cc != null)
                this.alpha_cc = alpha_cc.Value;

            // This check runs after alpha_cc is assigned, so an explicit value is checked too.
            // alpha_cc must lie in 0.8 to 1, fck and Gamma_C must be positive, and NaN is
            // rejected.
            checkInput();

            fcd = Eq3_15();
        }

        public double alpha_cc { get; } = 1;
        public double fck { get; }
        public double Gamma_C { get; }
        public double fcd { get; }

        public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Stress> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(fcd, true);
        }

        private double Eq3_15()
        {
            // For example, fck 30e6, alpha_cc 1 and Gamma_C 1.5 give 20e6.
            double fcd = alpha_cc * fck / Gamma_C;
            return fcd;
        }

        private void checkInput()
        {
            if (this.alpha_cc < 0.8 || this.alpha_cc > 1 || double.IsNaN(alpha_cc))
                throw new ArgumentException($"{nameof(alpha_cc)} is out of range - {alpha_cc}");
            if (this.fck <= 0 || double.IsNaN(fck))
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
            if (this.Gamma_C <= 0 || double.IsNaN(Gamma_C))
                throw new ArgumentException($"{nameof(Gamma_C)} is out of range - {Gamma_C}");
        }
    }

    /// <summary>
    /// Design tensile strength.
    /// </summary>
    public class Eq3_16_fctd
    {
        public string EquationNo => "Eq. 3.16";
        public string EquationLatexString => "f_{ctd} = \\alpha_{ct} \\cdot f_{ctk,0,05} / \\gamma_{C}";

        /// <param name="fctk005">Characteristic tensile strength of concrete (5% fractile).</param>
        /// <param name="alpha_ct">Loading on tensile strength of concrete.</param>
        public Eq3_16_fctd(double fctk005, double gamma_C, double? alpha_ct = null)
        {
            this.fctk005 = fctk005;
            Gamma_C = gamma_C;
            if (alpha_ct != null)
                this.alpha_ct = alpha_ct.Value;

            // Only fctk005 and Gamma_C are range-checked. alpha_ct is accepted as given.
            checkInput();

            fctd = Eq3_16();
        }

        public double alpha_ct { get; } = 1;
        public double fctk005 { get; }
        public double Gamma_C { get; }
        public double fctd { get; }

        public string GetEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Stress> unitConverter)
        {
            return EquationLatexString + " = " + unitConverter.GetDisplayString(fctd, true);
        }

        private double Eq3_16()
        {
            // For example, 2.0e6 / 1.5 gives about 1.33e6.
            double fctd = alpha_ct * fctk005 / Gamma_C;
            return fctd;
        }

        private void checkInput()
        {
            if (this.fctk005 <= 0 || double.IsNaN(fctk005))
                throw new ArgumentException($"{nameof(fctk005)} is out of range - {fctk005}");
            if (this.Gamma_C <= 0 || double.IsNaN(Gamma_C))
                throw new ArgumentException($"{nameof(Gamma_C)} is out of range - {Gamma_C}");
        }
    }

    public class Eq3_19_Lambda : IEq_Lambda
    {
        public string EquationNo => "Eq. 3.19";
        public string EquationLatexString => "\\lambda";

        public Eq3_19_Lambda(double fck)
        {
            this.fck = fck;
            CheckInput();
            // Constant 0.8 for fck up to 50 MPa. fck is expected in Pa, so the limit is 50e6.
            lambda = 0.8;
        }

        public double fck { get; }
        public double lambda { get; }

        private void CheckInput()
        {
            if (this.fck <= 0 || this.fck > 50e6 || double.IsNaN(fck))
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }
    }

    public class Eq3_20_Lambda : IEq_Lambda
    {
        public string EquationNo => "Eq. 3.20";
        public string EquationLatexString => "\\lambda = 0.8 - (f_{ck} - 50) / 400";

        public Eq3_20_Lambda(double fck)
        {
            this.fck = fck;
            CheckInput();
            lambda = Eq3_20();
        }

        public double fck { get; }
        public double lambda { get; }

        private double Eq3_20()
        {
            // For example, 70e6 gives 0.8 - 20/400 = 0.75, and 90e6 gives 0.7.
            double lambda = 0.8 - (fck / 1e6 - 50) / 400;
            return lambda;
        }

        private void CheckInput()
        {
            // Exactly 50e6 is rejected here because that value belongs to Eq3_19.
            if (fck <= 50e6 || fck > 90e6 || double.IsNaN(fck))
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }
    }

    public class Eq3_21_Eta : IEq_Eta
    {
        public string EquationNo => "Eq. 3.21";
        public string EquationLatexString => "\\eta";

        public Eq3_21_Eta(double fck)
        {
            this.fck = fck;
            CheckInput();
            // Constant 1 for fck up to 50 MPa.
            eta = 1;
        }

        public double fck { get; }
        public double eta { get; }

        private void CheckInput()
        {
            if (this.fck <= 0 || this.fck > 50e6 || double.IsNaN(fck))
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }
    }

    public class Eq3_22_Eta : IEq_Eta
    {
        public string EquationNo => "Eq. 3.22";
        public string EquationLatexString => "\\eta = 1.0 - (f_{ck} - 50) / 200";

        public Eq3_22_Eta(double fck)
        {
            this.fck = fck;
            CheckInput();
            eta = Eq3_22();
        }

        public double fck { get; }
        public double eta { get; }

        private double Eq3_22()
        {
            // For example, 70 MPa gives 1 - 20/200 = 0.9, and 90 MPa gives 0.8.
            double result = 1.0 - (fck / 1e6 - 50) / 200;
            return result;
        }

        private void CheckInput()
        {
            if (fck <= 50e6 || fck > 90e6 || double.IsNaN(fck))
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }
    }

    public interface IEq_Eta
    {
        double fck { get; }
        double eta { get; }
        string EquationLatexString { get; }
        string EquationNo { get; }

        public static IEq_Eta GetEq_Eta(double fck)
        {
            // Zero or negative fck is routed to Eq3_21, whose own check then throws. NaN fails
            // both comparisons and reaches the throw.
            if (fck <= 50e6)
                return new Eq3_21_Eta(fck);
            else if (fck > 50e6 && fck <= 90e6)
                return new Eq3_22_Eta(fck);
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        public string GetEquationLatexStringWithResults()
        {
            // A default interface method. The number is formatted by interpolation, so the current
            // culture applies.
            return EquationLatexString + $" = {this.eta}";
        }
    }

    public interface IEq_Lambda
    {
        double fck { get; }
        double lambda { get; }
        string EquationLatexString { get; }
        string EquationNo { get; }

        public static IEq_Lambda GetEq_Lambda(double fck)
        {
            // Uses the same routing as GetEq_Eta. Non-positive fck throws inside Eq3_19, and fck
            // above 90e6 or NaN throws here.
            if (fck <= 50e6)
                return new Eq3_19_Lambda(fck);
            else if (fck > 50e6 && fck <= 90e6)
                return new Eq3_20_Lambda(fck);
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        public string GetEquationLatexStringWithResults()
        {
            return EquationLatexString + $" = {this.lambda}";
        }
    }
    #endregion
}
