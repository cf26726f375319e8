/*
 * Base for equation results that keep a LaTeX form of their equation and a utilization value.
 * Derived classes supply the LaTeX string. The internal helpers rewrite it by plain text
 * replacement, adding an axis index to shear and bending symbols or a fire suffix to strength
 * symbols, and store the result through the abstract setter. GetEquationLatexStringWithResults
 * appends the formatted utilization.
 */
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Timber.Library.Models
{
    public abstract class Eq_UtilizationBase : IEq_UtilizationBase
    {
        /// <summary>
        /// private protected restricts setting to derived classes within this assembly.
        /// </summary>
        public abstract string EquationLatexString { get; private protected set; }
        public double Utilization { get; private protected set; }

        public string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            DisplayStringHelpers helpers = new DisplayStringHelpers();
            return $"{EquationLatexString} = {helpers.GetUtilizationString(Utilization, unitConverter)}";
        }

        /// <summary>
        /// Call an axis helper before the fire helper: f_{md} becomes f_{m,y,d} and then
        /// f_{m,y,d,20,fi}. In the reverse order the fire step finds no f_{m,y,d} to change.
        /// </summary>
        internal void SetEquationLatexStringForYDelimiter()
        {
            SetEquationLatexStringWithDelimiter("y");
        }
        internal void SetEquationLatexStringForZDelimiter()
        {
            SetEquationLatexStringWithDelimiter("z");
        }
        internal void SetEquationLatexStringForFire()
        {
            // Only exact symbol text is matched. Running this twice changes nothing, since
            // f_{t,0,d,20,fi} does not contain f_{t,0,d}.
            string equationLatexString = EquationLatexString
                .Replace(@"f_{t,0,d}", @"f_{t,0,d,20,fi}")
                .Replace(@"f_{c,0,d}", @"f_{c,0,d,20,fi}")
                .Replace(@"f_{vd}", @"f_{vd,20,fi}")
                .Replace(@"f_{m,y,d}", @"f_{m,y,d,20,fi}")
                .Replace(@"f_{m,z,d}", @"f_{m,z,d,20,fi}");

            SetEquationLatexString(equationLatexString);
        }

        private void SetEquationLatexStringWithDelimiter(string delimiter)
        {
            string equationLatexString = EquationLatexString
                .Replace(@"\tau_{d}", $@"\tau_{{{delimiter},d}}")
                .Replace(@"f_{md}", $@"f_{{m,{delimiter},d}}");

            SetEquationLatexString(equationLatexString);
        }

        private void SetEquationLatexString(string equationLatexString)
        {
            // Writes through the abstract property, so the derived class's override decides where
            // the text is kept.
            EquationLatexString = equationLatexString;
        }
    }
}
