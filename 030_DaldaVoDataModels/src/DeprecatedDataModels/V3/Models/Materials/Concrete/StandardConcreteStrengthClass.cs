using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Steel;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Concrete;

/// <summary>
/// ConcreteStrengthClassConverter handles JSON for this type.
/// </summary>
[JsonConverter(typeof(ConcreteStrengthClassConverter))]
internal class StandardConcreteStrengthClass : ConcreteStrengthClass
{
    /// <summary>
    /// Each read returns a new instance, so every holder has its own settable AggregateSize and
    /// changing it on one holder's C30 leaves every other holder unchanged.
    /// </summary>
    public static StandardConcreteStrengthClass C12 => new("C12");
    public static StandardConcreteStrengthClass C16 => new("C16");
    public static StandardConcreteStrengthClass C20 => new("C20");
    public static StandardConcreteStrengthClass C25 => new("C25");
    public static StandardConcreteStrengthClass C30 => new("C30");
    public static StandardConcreteStrengthClass C35 => new("C35");
    public static StandardConcreteStrengthClass C40 => new("C40");
    public static StandardConcreteStrengthClass C45 => new("C45");
    public static StandardConcreteStrengthClass C50 => new("C50");
    public static StandardConcreteStrengthClass C55 => new("C55");
    public static StandardConcreteStrengthClass C60 => new("C60");
    public static StandardConcreteStrengthClass C70 => new("C70");
    public static StandardConcreteStrengthClass C80 => new("C80");
    public static StandardConcreteStrengthClass C90 => new("C90");

    /// <summary>
    /// Returns a new instance of every public static property declared on this type. A property of
    /// another type would make Cast throw. GetProperties does not promise declaration order.
    /// </summary>
    public static IEnumerable<StandardConcreteStrengthClass> GetAll()
    {
        return typeof(StandardConcreteStrengthClass)
            .GetProperties(
                BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly
            )
            .Select(p => p.GetValue(null))
            .Cast<StandardConcreteStrengthClass>();
    }

    public override string Name { get; }

    private StandardConcreteStrengthClass(string name)
    {
        Name = name;
    }

    public override string ToString()
    {
        return Name;
    }
}
