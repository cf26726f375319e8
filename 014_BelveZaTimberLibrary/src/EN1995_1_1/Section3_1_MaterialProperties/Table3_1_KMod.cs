/*
 * Holds the kmod modification factors as a flat list of fifteen rows: five load durations for each
 * of three service classes. GetKMod looks up one row by class and duration. The material type only
 * decides whether the table may be used, since all accepted materials share the same values.
 */
using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    public class Table3_1_KMod
    {
        public string TableNo { get; } = "Table 3.1";

        public List<(ServiceClass serviceClass, LoadDuration loadDuration, double kmod)> TableValues { get; } = new List<(ServiceClass serviceClass, LoadDuration loadDuration, double kmod)>()
        {
            (ServiceClass.Class1, LoadDuration.Permanent, 0.6),
            (ServiceClass.Class1, LoadDuration.LongTerm, 0.7),
            (ServiceClass.Class1, LoadDuration.MediumTerm, 0.8),
            (ServiceClass.Class1, LoadDuration.ShortTerm, 0.9),
            (ServiceClass.Class1, LoadDuration.Instantaneous, 1.1),

            (ServiceClass.Class2, LoadDuration.Permanent, 0.6),
            (ServiceClass.Class2, LoadDuration.LongTerm, 0.7),
            (ServiceClass.Class2, LoadDuration.MediumTerm, 0.8),
            (ServiceClass.Class2, LoadDuration.ShortTerm, 0.9),
            (ServiceClass.Class2, LoadDuration.Instantaneous, 1.1),

            (ServiceClass.Class3, LoadDuration.Permanent, 0.5),
            (ServiceClass.Class3, LoadDuration.LongTerm, 0.55),
            (ServiceClass.Class3, LoadDuration.MediumTerm, 0.65),
            (ServiceClass.Class3, LoadDuration.ShortTerm, 0.7),
            (ServiceClass.Class3, LoadDuration.Instantaneous, 0.9)
        };

        public double GetKMod(ServiceClass serviceClass, LoadDuration loadDuration, MaterialType materialType)
        {
            switch (materialType)
            {
                case MaterialType.SolidTimber:
                case MaterialType.GluedLaminatedTimber:
                case MaterialType.LVL:
                case MaterialType.Plywood:
                    // List.Find returns the default tuple when no row matches, so an unlisted
                    // combination would give kmod 0 instead of an exception. Example: Class3 with
                    // MediumTerm gives 0.65.
                    var kMod = TableValues.Find(item => item.loadDuration == loadDuration && item.serviceClass == serviceClass);
                    return kMod.kmod;
                default:
                    // Any other material type, or a plywood-free path such as a new enum value,
                    // throws here instead of returning a value.
                    throw new NotImplementedException($"Material type is not implemented for kMod values - {materialType}");
            }
        }
    }
}
