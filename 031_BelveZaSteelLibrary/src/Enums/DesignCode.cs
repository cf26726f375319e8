/*
 * Defines three design-code variants as static instances, each supplying partial safety factors.
 * The two national variants derive from EuroCodeType and override only the factors that differ,
 * inheriting the rest. Reading any factor therefore returns the most derived override.
 */
using System.Text.Json.Serialization;

namespace BelveZa.Steel.Library.Enums
{
    [JsonConverter(typeof(EnumerationConverter<DesignCode>))]
    public abstract class DesignCode : Enumeration
    {
        /// <summary>
        /// Ids 1 to 3 are the serialized form used by EnumerationConverter. The strings are what
        /// FromName matches exactly.
        /// </summary>
        public static readonly DesignCode EuroCode = new EuroCodeType(1, "Eurocode");
        public static readonly DesignCode EuroCodeDKNA = new EuroCodeDKNAType(2, "Eurocode DKNA");
        public static readonly DesignCode EuroCodeSSNA = new EuroCodeSSNAType(3, "Eurocode SSNA");


        public abstract double GammaM0 { get; }
        public abstract double GammaM1 { get; }
        public abstract double GammaM2 { get; }
        public abstract double GammaAccM0 { get; }
        public abstract double GammaAccM1 { get; }
        public abstract double GammaAccM2 { get; }
        public abstract double GammaMFi { get; }

        protected DesignCode(int id, string name)
            : base(id, name)
        {
        }

        private class EuroCodeType : DesignCode
        {
            public override double GammaM0 { get; } = 1.00;
            public override double GammaM1 { get; } = 1.00;
            public override double GammaM2 { get; } = 1.25;
            public override double GammaAccM0 { get; } = 1.0;
            public override double GammaAccM1 { get; } = 1.0;
            public override double GammaAccM2 { get; } = 1.25;
            public override double GammaMFi { get; } = 1.0;

            public EuroCodeType(int id, string name) : base(id, name)
            {
            }
        }
        /// <summary>
        /// Overrides four factors. GammaAccM0, GammaAccM1 and GammaMFi keep the EuroCodeType value
        /// of 1.0, so GammaM1 is 1.20 here while GammaAccM1 is 1.0.
        /// </summary>
        private class EuroCodeDKNAType : EuroCodeType
        {
            public override double GammaM0 { get; } = 1.10;
            public override double GammaM1 { get; } = 1.20;
            public override double GammaM2 { get; } = 1.35;
            public override double GammaAccM2 { get; } = 1.00;
            public EuroCodeDKNAType(int id, string name) : base(id, name)
            {
            }
        }
        /// <summary>
        /// Only the two M2 factors change, to 1.1. GammaM0 and GammaM1 are inherited as 1.00.
        /// </summary>
        private class EuroCodeSSNAType : EuroCodeType
        {
            public override double GammaM2 { get; } = 1.1;
            public override double GammaAccM2 { get; } = 1.10;
            public EuroCodeSSNAType(int id, string name) : base(id, name)
            {
            }
        }
    }
}
