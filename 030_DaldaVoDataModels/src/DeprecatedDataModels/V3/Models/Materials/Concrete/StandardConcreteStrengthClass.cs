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
    /// These static fields are shared single instances. They inherit the settable AggregateSize, so
    /// changing it on one, such as C30, changes it for every holder of that instance. The private
    /// constructor means no other instances exist.
    /// </summary>
    public static readonly StandardConcreteStrengthClass C12 = new("C12");
    public static readonly StandardConcreteStrengthClass C16 = new("C16");
    public static readonly StandardConcreteStrengthClass C20 = new("C20");
    public static readonly StandardConcreteStrengthClass C25 = new("C25");
    public static readonly StandardConcreteStrengthClass C30 = new("C30");
    public static readonly StandardConcreteStrengthClass C35 = new("C35");
    public static readonly StandardConcreteStrengthClass C40 = new("C40");
    public static readonly StandardConcreteStrengthClass C45 = new("C45");
    public static readonly StandardConcreteStrengthClass C50 = new("C50");
    public static readonly StandardConcreteStrengthClass C55 = new("C55");
    public static readonly StandardConcreteStrengthClass C60 = new("C60");
    public static readonly StandardConcreteStrengthClass C70 = new("C70");
    public static readonly StandardConcreteStrengthClass C80 = new("C80");
    public static readonly StandardConcreteStrengthClass C90 = new("C90");

    /// <summary>
    /// Returns every public static field declared on this type. A field of another type would make
    /// Cast throw. GetFields does not promise declaration order.
    /// </summary>
    public static IEnumerable<StandardConcreteStrengthClass> GetAll()
    {
        return typeof(StandardConcreteStrengthClass)
            .GetFields(
                BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly
            )
            .Select(f => f.GetValue(null))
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
