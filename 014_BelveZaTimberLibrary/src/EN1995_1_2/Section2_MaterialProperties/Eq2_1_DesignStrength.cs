/*
 * Computes the fire design strength f_{d,fi} = kModfi · f20 / GammaMfi and keeps a LaTeX form of
 * the equation for reporting. Callers use the static GetDesignResistanceCalulator overloads. These
 * choose this base form or a derived form from kh and either kl or a tapering km_alpha result, run
 * Calculate, and then relabel the LaTeX symbols with the caller's names. The constructor only
 * checks and stores the inputs, so fdfi stays 0 until Calculate runs.
 * CharacteristicStrengthDescription and GetEquationLatexStringWithResults read the equation
 * string, which may have been relabelled.
 */
using BelveZa.Timber.Library.EN1995_1_2.Section6_4_2_SingleTaperedBeams;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Text.RegularExpressions;

namespace BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties
{
    /// <summary>
    /// EQ 2.1 - Design resistance under fire conditions
    /// </summary>
    public class Eq2_1_DesignStrength
    {
        /// <summary>
        /// The kh/kl form is chosen only when kh is a number above 1 and kl is not NaN. A kh of
        /// exactly 1 or NaN falls back to the plain form whatever kl is. Example: kh = 1.1 and kl =
        /// 0.9 select Eq2_1_DesignStrength_kh_kl, while kh = 1.0 selects the base class.
        /// </summary>
        internal static Eq2_1_DesignStrength GetDesignResistanceCalulator(double gammaMfi, double kModfi, double f20, double kh, double kl, string designResistanceName, string characteristicResistanceName)
        {
            Eq2_1_DesignStrength returnValue;

            if (!double.IsNaN(kh) && kh > 1.0 && !double.IsNaN(kl))
            {
                returnValue = new Eq2_1_DesignStrength_kh_kl(gammaMfi, kModfi, f20, kh, kl);
            }
            else
            {
                returnValue = new Eq2_1_DesignStrength(gammaMfi, kModfi, f20);
            }

            // Calculate runs here, after construction has finished. Calling the virtual method
            // from the base constructor would run any override before the derived constructor
            // body.
            returnValue.Calculate();

            // Relabelling happens only when both names are non-blank; otherwise the default
            // symbols stay. Example: the names "f_{c,0,d,20,fi}" and "f_{c,0,k,20}" turn the base
            // string into f_{c,0,d,20,fi} = k_{mod,fi} \cdot \frac{f_{c,0,k,20}}{\gamma_{M,fi}}.
            if (!string.IsNullOrWhiteSpace(designResistanceName) && !string.IsNullOrWhiteSpace(characteristicResistanceName))
            {
                string equationString = returnValue.EquationLatexString.Replace("f_{d,fi}", designResistanceName);
                equationString = equationString.Replace("f_{20}", characteristicResistanceName);
                returnValue.SetEquationLatexString(equationString);
            }

            return returnValue;
        }

        /// <summary>
        /// The tapering overload selects the kh/kmAlpha form when km_alpha is below 1 and kh is at
        /// least 1. Example: kh = 1.0 with km_alpha = 0.8 gives that form. A call with six
        /// arguments binds to the overload below rather than this one, because C# prefers the
        /// candidate that needs no omitted optional parameter.
        /// </summary>
        internal static Eq2_1_DesignStrength GetDesignResistanceCalulator(double gammaMfi, double kModfi, double f20, double kh, string designResistanceName, string characteristicResistanceName, Eq_km_alpha_Fire eq_km_alpha = null)
        {
            Eq2_1_DesignStrength returnValue;


            if (!double.IsNaN(kh) && kh >= 1.0 && eq_km_alpha != null && eq_km_alpha.km_alpha < 1)
            {
                returnValue = new Eq2_1_DesignStrength_kh_kmAlpha(gammaMfi, kModfi, f20, kh, eq_km_alpha.km_alpha);
            }
            else if (eq_km_alpha == null && !double.IsNaN(kh) && kh > 1.0)
            {
                returnValue = new Eq2_1_DesignStrength_kh(gammaMfi, kModfi, f20, kh);
            }
            else
            {
                returnValue = new Eq2_1_DesignStrength(gammaMfi, kModfi, f20);
            }

            returnValue.Calculate();

            if (!string.IsNullOrWhiteSpace(designResistanceName) && !string.IsNullOrWhiteSpace(characteristicResistanceName))
            {
                string equationString = returnValue.EquationLatexString.Replace("f_{d,fi}", designResistanceName);
                equationString = equationString.Replace("f_{20}", characteristicResistanceName);
                returnValue.SetEquationLatexString(equationString);
            }

            return returnValue;
        }

        /// <summary>
        /// The kh form is used only for a numeric kh above 1, so a NaN kh or a kh of 1 or less
        /// gives the plain equation.
        /// </summary>
        internal static Eq2_1_DesignStrength GetDesignResistanceCalulator(double gammaMfi, double kModfi, double f20, double kh, string designResistanceName, string characteristicResistanceName)
        {
            Eq2_1_DesignStrength returnValue;

            if (!double.IsNaN(kh) && kh > 1.0)
            {
                returnValue = new Eq2_1_DesignStrength_kh(gammaMfi, kModfi, f20, kh);
            }
            else
            {
                returnValue = new Eq2_1_DesignStrength(gammaMfi, kModfi, f20);
            }

            returnValue.Calculate();

            if (!string.IsNullOrWhiteSpace(designResistanceName) && !string.IsNullOrWhiteSpace(characteristicResistanceName))
            {
                string equationString = returnValue.EquationLatexString.Replace("f_{d,fi}", designResistanceName);
                equationString = equationString.Replace("f_{20}", characteristicResistanceName);
                returnValue.SetEquationLatexString(equationString);
            }

            return returnValue;
        }

        /// <summary>
        /// Passes NaN as kh, which always lands in the plain-equation branch of the overload above.
        /// </summary>
        internal static Eq2_1_DesignStrength GetDesignResistanceCalulator(double gammaM, double kMod, double Rk, string designResistanceName, string characteristicResistanceName)
        {
            return GetDesignResistanceCalulator(gammaM, kMod, Rk, double.NaN, designResistanceName, characteristicResistanceName);
        }

        #region Constructors

        /// <summary>
        /// Equation 2.1 - Design resistance under fire conditions
        /// </summary>
        /// <param name="gammaMfi"></param>
        /// <param name="kModfi"></param>
        /// <param name="f20"></param>
        private protected Eq2_1_DesignStrength(double gammaMfi, double kModfi, double f20)
        {
            // Values are stored before validation so the exception messages can print them. Each
            // of the three inputs must be a positive number; zero, negative or NaN throws.
            GammaMfi = gammaMfi;
            this.kModfi = kModfi;
            this.f20 = f20;

            if (GammaMfi <= 0 || double.IsNaN(GammaMfi))
                throw new Exception($"GammaMfi is out of range - {GammaMfi}");

            if (this.kModfi <= 0 || double.IsNaN(this.kModfi))
                throw new Exception($"kModfi is out of range - {this.kModfi}");

            if (this.f20 <= 0 || double.IsNaN(this.f20))
                throw new Exception($"f20 is out of range - {this.f20}");
        }

        #endregion

        #region Properties

        public string Equation { get; } = "Eq. 2.1";
        /// <summary>
        /// f_{d,fi} and f_{20} are the exact substrings the factory methods replace, so changing
        /// them here stops relabelling.
        /// </summary>
        public virtual string EquationLatexString { get; private protected set; } = "f_{d,fi} = k_{mod,fi} \\cdot \\frac{f_{20}}{\\gamma_{M,fi}}";
        public double GammaMfi { get; }
        public double kModfi { get; }
        public double f20 { get; }
        public double fdfi { get; private protected set; }

        /// <summary>
        /// Returns the description of the characteristic strength
        /// </summary>
        public virtual string CharacteristicStrengthDescription
        {
            get
            {
                // Non-greedy capture of the fraction numerator up to the first "}{\gamma".
                // Example: from \frac{f_{c,0,k,20}}{\gamma_{M,fi}}, group 1 is f_{c,0,k,20}. A
                // string without such a fraction returns the default f_{20}.
                string pattern = @"\\frac\{(.*?)\}\{\\gamma";
                Regex regex = new Regex(pattern);
                Match match = regex.Match(EquationLatexString);

                if (match.Success)
                {
                    return match.Groups[1].Value;
                }
                else
                    return "f_{20}";
            }
        }

        #endregion

        #region Methods

        protected virtual void Calculate()
        {
            // Example: kModfi = 1.0, f20 = 28 and GammaMfi = 1.0 give fdfi = 28. The constructor
            // checks rule out a zero divisor.
            fdfi = kModfi * f20 / GammaMfi;
        }

        public string GetEquationLatexStringWithResults(IUnitConverter<Stress>? unitConverter = null)
        {
            // Without a converter, the raw double is printed with the current culture's ToString
            // formatting; with one, its GetDisplayString output is used instead.
            return EquationLatexString + " = " + (unitConverter?.GetDisplayString(fdfi, true) ?? fdfi.ToString());
        }

        /// <summary>
        /// Lets the static factory methods replace the equation string after construction, since
        /// its setter is not public.
        /// </summary>
        void SetEquationLatexString(string equationLatexString)
        {
            EquationLatexString = equationLatexString;
        }

        #endregion
    }
}
