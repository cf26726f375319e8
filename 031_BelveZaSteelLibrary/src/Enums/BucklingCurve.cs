/*
 * Defines a closed set of five buckling curves as shared static instances. Each curve carries two
 * imperfection-factor constants, one per table. Each instance is a private subclass that fixes its
 * own constants, so callers only ever see the base type. The Id passed to each constructor is what
 * EnumerationConverter writes to and reads from JSON, and what Enumeration.FromValue looks up.
 */
using System.Text.Json.Serialization;

namespace BelveZa.Steel.Library.Enums
{
    [JsonConverter(typeof(EnumerationConverter<BucklingCurve>))]
    public abstract class BucklingCurve : Enumeration
    {
        /// <summary>
        /// Ids run from 1 to 5 in this order. Changing an Id changes the JSON form, so values
        /// written earlier would read back as a different curve. nameof(a0) yields "a0", which
        /// matches the string names of the others.
        /// </summary>
        public static readonly BucklingCurve a0 = new BucklingCurveA0(1, nameof(a0));
        public static readonly BucklingCurve a = new BucklingCurveA(2, "a");
        public static readonly BucklingCurve b = new BucklingCurveB(3, "b");
        public static readonly BucklingCurve c = new BucklingCurveC(4, "c");
        public static readonly BucklingCurve d = new BucklingCurveD(5, "d");


        public abstract double ImperfectionFactor_Table6_1 { get; }
        public abstract double ImperfectionFactor_Table6_3 { get; }

        protected BucklingCurve(int id, string name)
            : base(id, name)
        {
        }

        private class BucklingCurveA0 : BucklingCurve
        {
            public override double ImperfectionFactor_Table6_1 { get; } = 0.13;
            public BucklingCurveA0(int id, string name) : base(id, name)
            {

            }
            /// <summary>
            /// Reading this property on a0 throws NotSupportedException, so code that picks a curve
            /// for Table 6.3 must not pass a0. Every other curve returns the same value as its
            /// Table 6.1 factor.
            /// </summary>
            public override double ImperfectionFactor_Table6_3 => throw new NotSupportedException("Buckling curve a0 is not defined in Table 6.3.");
        }
        private class BucklingCurveA : BucklingCurve
        {
            public override double ImperfectionFactor_Table6_1 { get; } = 0.21;
            public override double ImperfectionFactor_Table6_3 { get; } = 0.21;
            public BucklingCurveA(int id, string name) : base(id, name)
            {
            }
        }
        private class BucklingCurveB : BucklingCurve
        {
            public override double ImperfectionFactor_Table6_1 { get; } = 0.34;
            public override double ImperfectionFactor_Table6_3 { get; } = 0.34;
            public BucklingCurveB(int id, string name) : base(id, name)
            {
            }
        }
        private class BucklingCurveC : BucklingCurve
        {
            public override double ImperfectionFactor_Table6_1 { get; } = 0.49;
            public override double ImperfectionFactor_Table6_3 { get; } = 0.49;
            public BucklingCurveC(int id, string name) : base(id, name)
            {
            }
        }
        private class BucklingCurveD : BucklingCurve
        {
            public override double ImperfectionFactor_Table6_1 { get; } = 0.76;
            public override double ImperfectionFactor_Table6_3 { get; } = 0.76;
            public BucklingCurveD(int id, string name) : base(id, name)
            {
            }
        }

    }
}
