/*
 * Defines design codes as a fixed set of class instances, so each code carries its own partial
 * safety factors and kcr rule. EuroCode supplies the material gammaM table, 1.0 for both the fire
 * and accidental factors, and a constant kcr of 0.67. The DKNA variant replaces the table and
 * returns kcr 1.0, while the SSNA variant keeps the Eurocode table and derives kcr from exposure
 * and fvk. Instances are written to JSON as their numeric Id through EnumerationConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace BelveZa.Timber.Library.Enums
{
    [JsonConverter(typeof(EnumerationConverter<DesignCode>))]
    public abstract class DesignCode : Enumeration
    {
        /// <summary>
        /// These three public static fields are the values that Enumeration.GetAll and FromValue
        /// find by reflection. The ids 1 to 3 are what JSON stores, so stored JSON maps to
        /// whichever instance holds that id.
        /// </summary>
        public static readonly DesignCode EuroCode = new EuroCodeType(1, "Eurocode");
        public static readonly DesignCode EuroCodeDKNA = new EuroCodeDKNAType(2, "Eurocode DKNA");
        public static readonly DesignCode EuroCodeSSNA = new EuroCodeSSNAType(3, "Eurocode SSNA");

        public abstract List<(MaterialType materialType, double gammaMValue)> GammaValues { get; }
        public abstract double GammaMFi { get; }
        public abstract double GammaMAcc { get; }

        public abstract double GetGammaM(MaterialType materialType);
        public abstract double GetKcr(bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, double fvk);

        protected DesignCode(int id, string name) : base(id, name)
        { }

        private class EuroCodeType : DesignCode
        {
            public override List<(MaterialType materialType, double gammaMValue)> GammaValues { get; } = new List<(MaterialType materialType, double gamma)>() {
                (MaterialType.SolidTimber, 1.30),
                (MaterialType.GluedLaminatedTimber, 1.25),
                (MaterialType.LVL, 1.2),
                (MaterialType.Plywood, 1.2),
                (MaterialType.OSB, 1.20),
                (MaterialType.ParticleBoard, 1.30),
                (MaterialType.FibreboardHard, 1.30),
                (MaterialType.FibreboardMDF, 1.30) };
            public override double GammaMFi { get; } = 1.0;
            public override double GammaMAcc { get; } = 1.0;

            public EuroCodeType(int id, string name) : base(id, name)
            { }

            public override double GetGammaM(MaterialType materialType)
            {
                // Find on a list of value tuples returns the default tuple when nothing matches,
                // so an unlisted material type yields 0. GammaValues is virtual, so the DKNA
                // subclass gets its own table through this same method.
                return GammaValues.Find(item => item.materialType == materialType).gammaMValue;
            }

            /// <summary>
            /// Ignores both arguments.
            /// </summary>
            public override double GetKcr(bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, double fvk)
            {
                return 0.67;
            }
        }

        private class EuroCodeDKNAType : EuroCodeType
        {
            /// <summary>
            /// Overrides only the table; GammaMFi, GammaMAcc and GetGammaM are inherited from the
            /// Eurocode type.
            /// </summary>
            public override List<(MaterialType materialType, double gammaMValue)> GammaValues { get; } = new List<(MaterialType materialType, double gamma)>() {
                (MaterialType.SolidTimber, 1.35),
                (MaterialType.GluedLaminatedTimber, 1.30),
                (MaterialType.LVL, 1.3),
                (MaterialType.Plywood, 1.3),
                (MaterialType.OSB, 1.30),
                (MaterialType.ParticleBoard, 1.30),
                (MaterialType.FibreboardHard, 1.30),
                (MaterialType.FibreboardMDF, 1.30) };

            public EuroCodeDKNAType(int id, string name) : base(id, name)
            { }

            public override double GetKcr(bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, double fvk)
            {
                return 1.0;
            }
        }

        private class EuroCodeSSNAType : EuroCodeType
        {
            public EuroCodeSSNAType(int id, string name) : base(id, name)
            { }

            /// <summary>
            /// Null exposure throws, and exposed returns 0.67. Otherwise fvk is divided by 1e6 and
            /// kcr = min(3/fvk, 1). Example: fvk = 4e6 gives 0.75, fvk = 2.5e6 gives 1.2 capped to
            /// 1.0, and fvk = 0 gives infinity, also capped to 1.0.
            /// </summary>
            public override double GetKcr(bool? fullyOrPartiallyExposedToPrecipitationAndSolarRadiation, double fvk)
            {
                // Find kcr value
                if (!fullyOrPartiallyExposedToPrecipitationAndSolarRadiation.HasValue)
                {
                    throw new Exception("fullyOrPartiallyExposedToPrecipitationAndSolarRadiation is not set to a value.");
                }
                if (fullyOrPartiallyExposedToPrecipitationAndSolarRadiation.Value)
                {
                    return 0.67;
                }
                else
                {
                    double fvkValue = fvk / 1000000;
                    double kcrValue1 = 3 / fvkValue;
                    double kcrValue2 = 1.0;
                    return Math.Min(kcrValue1, kcrValue2);
                }
            }
        }
    }
}
