/*
 * Computes the design resistance Rd = kMod · Rk / γM, optionally multiplied by size, length or
 * km_alpha factors, and renders its LaTeX formula. The static factory overloads pick the variant
 * according to which factors are usable, then call Calculate, then optionally rename R_{d} and
 * R_{k} in the formula text. The base constructor validates γM, kMod and Rk. Each subclass checks
 * its own factors and overrides both Calculate and the formula text. Rd stays 0 until Calculate
 * has run.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance
{
    public class Eq2_17_DesignResistance
    {
        /// <summary>
        /// Uses the kh·kl form when kh is a number and kl is positive, otherwise the plain form. A
        /// kh at or below 1 still takes this branch but is left out of the product by the subclass.
        /// A NaN kl, which Eq3_4_kl gives for non-LVL material, falls back to the plain form even
        /// when kh is valid.
        /// </summary>
        internal static Eq2_17_DesignResistance GetDesignResistanceCalulator(double gammaM, double kMod, double Rk, double kh, double kl,
            string designResistanceName, string characteristicResistanceName)
        {
            Eq2_17_DesignResistance? designResistanceCalculator;

            if (!double.IsNaN(kh) && !double.IsNaN(kl) && kl > 0)
            {
                designResistanceCalculator = new Eq2_17_DesignResistance_kh_kl(gammaM, kMod, Rk, kh, kl);
            }
            else
            {
                designResistanceCalculator = new Eq2_17_DesignResistance(gammaM, kMod, Rk);
            }

            // Calculate runs here rather than in the constructors. Called from the base
            // constructor, it would run before a subclass had stored kh, kl or km_alpha, and those
            // values would still read as 0.
            designResistanceCalculator.Calculate();

            // Both names must be non-blank; otherwise the generic R_{d} and R_{k} stay in the
            // formula. Example: the names f_{m,d} and f_{m,k} turn the plain formula into f_{m,d}
            // = k_{mod} · f_{m,k} / γ_M.
            if (!string.IsNullOrWhiteSpace(designResistanceName) && !string.IsNullOrWhiteSpace(characteristicResistanceName))
            {
                string equation = designResistanceCalculator.EquationLatexString.Replace(@"R_{d}", designResistanceName);
                equation = equation.Replace(@"R_{k}", characteristicResistanceName);
                designResistanceCalculator.SetEquationLatexString(equation);
            }

            return designResistanceCalculator;
        }

        internal static Eq2_17_DesignResistance GetDesignResistanceCalulator(double gammaM, double kMod, double Rk, double kh,
            string designResistanceName, string characteristicResistanceName)
        {
            Eq2_17_DesignResistance? designResistanceCalculator;

            // kh must exceed 1. A kh of 1 or less, or NaN, gives the plain formula, which yields
            // the same Rd as multiplying by kh = 1.
            if (!double.IsNaN(kh) && kh > 1)
            {
                designResistanceCalculator = new Eq2_17_DesignResistance_kh(gammaM, kMod, Rk, kh);
            }
            else
            {
                designResistanceCalculator = new Eq2_17_DesignResistance(gammaM, kMod, Rk);
            }

            designResistanceCalculator.Calculate();

            if (!string.IsNullOrWhiteSpace(designResistanceName) && !string.IsNullOrWhiteSpace(characteristicResistanceName))
            {
                string equation = designResistanceCalculator.EquationLatexString.Replace(@"R_{d}", designResistanceName);
                equation = equation.Replace(@"R_{k}", characteristicResistanceName);
                designResistanceCalculator.SetEquationLatexString(equation);
            }

            return designResistanceCalculator;
        }


        internal static Eq2_17_DesignResistance GetDesignResistanceCalulator(double gammaM, double kMod, double Rk, double kh,
            string designResistanceName, string characteristicResistanceName, Eq_km_alpha? eq_km_alpha = null)
        {
            Eq2_17_DesignResistance? designResistanceCalculator;

            // km_alpha takes priority: when an Eq_km_alpha with km_alpha below 1 is given and kh
            // is at least 1, both factors are used.
            if (!double.IsNaN(kh) && kh >= 1 && eq_km_alpha != null && eq_km_alpha.km_alpha < 1)
            {
                designResistanceCalculator = new Eq2_17_DesignResistance_kh_kmAlpha(gammaM, kMod, Rk, kh, eq_km_alpha.km_alpha);
            }
            else if (!double.IsNaN(kh) && kh > 1 && eq_km_alpha == null)
            {
                designResistanceCalculator = new Eq2_17_DesignResistance_kh(gammaM, kMod, Rk, kh);
            }
            else
            {
                // Also reached when an Eq_km_alpha is given but its km_alpha is 1 or more; kh is
                // then not applied even if it is above 1.
                designResistanceCalculator = new Eq2_17_DesignResistance(gammaM, kMod, Rk);
            }

            designResistanceCalculator.Calculate();

            if (!string.IsNullOrWhiteSpace(designResistanceName) && !string.IsNullOrWhiteSpace(characteristicResistanceName))
            {
                string equation = designResistanceCalculator.EquationLatexString.Replace(@"R_{d}", designResistanceName);
                equation = equation.Replace(@"R_{k}", characteristicResistanceName);
                designResistanceCalculator.SetEquationLatexString(equation);
            }

            return designResistanceCalculator;
        }

        internal static Eq2_17_DesignResistance GetDesignResistanceCalulator(double gammaM, double kMod, double Rk,
            string designResistanceName, string characteristicResistanceName)
        {
            // kh is passed as NaN, which fails every kh test, so this overload always yields the
            // plain formula.
            return GetDesignResistanceCalulator(gammaM, kMod, Rk, double.NaN, designResistanceName, characteristicResistanceName);
        }

        public string Equation { get; } = "Eq. 2.17";

        /// <summary>
        /// Subclasses override this property so that each instance starts with its own formula
        /// text; the factories may later rename symbols in it.
        /// </summary>
        public virtual string EquationLatexString { get; private protected set; } = @"R_{d} = k_{mod} \cdot \frac{R_{k}}{\gamma_{M}}";

        private protected Eq2_17_DesignResistance(double gammaM, double kMod, double Rk)
        {
            GammaM = gammaM;
            this.kMod = kMod;
            this.Rk = Rk;

            // All three inputs must be strictly positive and not NaN; any failure throws before Rd
            // can be computed.
            if (GammaM <= 0 || double.IsNaN(GammaM)) throw new Exception($"GammaM is out of range - {GammaM}");
            if (this.kMod <= 0 || double.IsNaN(this.kMod)) throw new Exception($"kMod is out of range - {this.kMod}");
            if (this.Rk <= 0 || double.IsNaN(this.Rk)) throw new Exception($"Rk is out of range - {this.Rk}");
        }

        public double GammaM { get; }

        public double kMod { get; }

        public double Rk { get; }

        public double Rd { get; private protected set; }

        /// <summary>
        /// Example: kMod 0.8, Rk 24 MPa and γM 1.3 give Rd = 0.8 · 24 / 1.3 ≈ 14.77 MPa.
        /// </summary>
        protected virtual void Calculate()
        {
            Rd = kMod * Rk / GammaM;
        }

        /// <summary>
        /// Without a converter, Rd is printed by its default ToString with no unit.
        /// </summary>
        public string GetEquationLatexStringWithResults(IUnitConverter<Stress>? unitConverter = null)
        {
            return EquationLatexString + " = " + (unitConverter?.GetDisplayString(Rd, showUnits: true) ?? Rd.ToString());
        }

        /// <summary>
        /// Private, so among the shown code only the static factories rename symbols after
        /// construction.
        /// </summary>
        private void SetEquationLatexString(string equationLatexString)
        {
            EquationLatexString = equationLatexString;
        }
    }

    /// <summary>
    /// Multiplies by the size factor kh. The factories build this variant only with kh above 1,
    /// although the constructor accepts any positive kh.
    /// </summary>
    public class Eq2_17_DesignResistance_kh : Eq2_17_DesignResistance
    {
        public override string EquationLatexString { get; private protected set; } = @"R_{d} = k_{mod} \cdot \frac{k_h \cdot R_{k}}{\gamma_{M}}";

        internal Eq2_17_DesignResistance_kh(double gammaM, double kMod, double Rk, double kh) : base(gammaM, kMod, Rk)
        {
            this.kh = kh;
            if (this.kh <= 0 || double.IsNaN(this.kh)) throw new Exception($"kh is out of range - {this.kh}");
        }

        public double kh { get; }

        protected override void Calculate()
        {
            // Example: with kh 1.1, the Rd above becomes 0.8 · 1.1 · 24 / 1.3 ≈ 16.25 MPa.
            Rd = kMod * kh * Rk / GammaM;
        }
    }

    /// <summary>
    /// Multiplies by both the size factor kh and the length factor kl.
    /// </summary>
    public class Eq2_17_DesignResistance_kh_kl : Eq2_17_DesignResistance
    {
        public override string EquationLatexString { get; private protected set; } = @"R_{d} = k_{mod} \cdot \frac{k_h \cdot k_l \cdot R_{k}}{\gamma_{M}}";

        internal Eq2_17_DesignResistance_kh_kl(double gammaM, double kMod, double Rk, double kh, double kl) : base(gammaM, kMod, Rk)
        {
            this.kh = kh;
            if (this.kh <= 0 || double.IsNaN(this.kh)) throw new Exception($"kh is out of range - {this.kh}");

            this.kl = kl;
            if (this.kl <= 0 || double.IsNaN(this.kl)) throw new Exception($"kl is out of range - {this.kl}");

            // If kh is less than 1, only show kl in equation
            if (kh <= 1)
                EquationLatexString = @"R_{d} = k_{mod} \cdot \frac{k_l \cdot R_{k}}{\gamma_{M}}";

        }

        public double kh { get; }

        public double kl { get; }

        protected override void Calculate()
        {
            // A kh of 1 or less is dropped from the product, matching the formula text chosen in
            // the constructor, so a small kh never lowers Rd.
            if (kh > 1)
            {
                Rd = kMod * kh * kl * Rk / GammaM;
            }
            else
            {
                Rd = kMod * kl * Rk / GammaM;
            }
        }
    }

    /// <summary>
    /// Multiplies by km_alpha and, when it exceeds 1, by kh. The factory builds this variant only
    /// with km_alpha below 1, so Rd always ends up lower than the kh-only form would give.
    /// </summary>
    public class Eq2_17_DesignResistance_kh_kmAlpha : Eq2_17_DesignResistance
    {
        public override string EquationLatexString { get; private protected set; } = @"R_{d} = k_{mod} \cdot \frac{k_{m,\alpha} \cdot k_h \cdot R_{k}}{\gamma_{M}}";

        internal Eq2_17_DesignResistance_kh_kmAlpha(double gammaM, double kMod, double Rk, double kh, double km_alpha) : base(gammaM, kMod, Rk)
        {
            this.kh = kh;
            if (this.kh <= 0 || double.IsNaN(this.kh)) throw new Exception($"kh is out of range - {this.kh}");

            this.km_alpha = km_alpha;
            if (this.km_alpha <= 0 || double.IsNaN(this.km_alpha)) throw new Exception($"km_alpha is out of range - {this.km_alpha}");

            // If kh is less than 1, only show km_alpha in equation
            if (kh <= 1)
                EquationLatexString = @"R_{d} = k_{mod} \cdot \frac{k_{m,\alpha} \cdot R_{k}}{\gamma_{M}}";
        }

        public double kh { get; }

        public double km_alpha { get; }

        protected override void Calculate()
        {
            // As in the kh·kl variant, a kh at or below 1 is omitted; a kh of exactly 1 therefore
            // gives kMod · km_alpha · Rk / γM.
            if (kh > 1)
            {
                Rd = kMod * kh * km_alpha * Rk / GammaM;
            }
            else
            {
                Rd = kMod * km_alpha * Rk / GammaM;
            }
        }
    }
}
