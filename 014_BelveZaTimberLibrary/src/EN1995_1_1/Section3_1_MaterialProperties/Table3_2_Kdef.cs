/*
 * Holds the kdef creep factors per service class and returns the one for a given class when the
 * material is solid timber, glulam or LVL. Any other type, including plywood, throws
 * NotImplementedException.
 */
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    public class Table3_2_Kdef
    {
        public string TableNo { get; } = "Table 3.2";

        public List<(ServiceClass serviceClass, double kdef)> TableValues { get; } = new List<(ServiceClass serviceClass, double kdef)>()
        {
            (ServiceClass.Class1, 0.6),
            (ServiceClass.Class2, 0.8),
            (ServiceClass.Class3, 2.0),
        };

        public double GetKdef(ServiceClass serviceClass, MaterialType materialType)
        {
            switch (materialType)
            {
                case MaterialType.SolidTimber:
                case MaterialType.GluedLaminatedTimber:
                case MaterialType.LVL:
                    // An unlisted class would yield the default tuple with kdef 0. Example: Class2
                    // returns 0.8, which Eq2_7_EMeanFinal turns into EMean / 1.8.
                    var kMod = TableValues.Find(item => item.serviceClass == serviceClass);
                    return kMod.kdef;
                default:
                    throw new NotImplementedException($"Material type is not implemented for kdef values - {materialType}");
            }
        }
    }
}
